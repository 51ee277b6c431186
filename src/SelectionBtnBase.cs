/*
 * Base for buttons in a selection list, with a thumbnail, an optional label and an optional lock
 * icon and text. Init fills these in and records the label's own color and font material.
 * SetSelected swaps colors and materials and starts a scale animation. DoUpdate must be called
 * every frame by a subclass to run that animation and the lock wiggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class SelectionBtnBase : MonoBehaviour
{
    [FormerlySerializedAs("selectedText")]
    public Color selectedLabelColor = Color.white;
    [FormerlySerializedAs("unselectedTextColor"), FormerlySerializedAs("unselectedText")]
    public Color unselectedLabelColor = Color.black;
    public float selectedScale = 1.1f;
    public float unselectedScale = 1.0f;
    public Color selectedThumbColor = Color.white;
    [FormerlySerializedAs("unselectedTrackColor")]
    public Color unselectedThumbColor = Color.white;

    [FormerlySerializedAs("trackThumb")]
    public Image thumbImg;
    public Image lockImg;
    [FormerlySerializedAs("levelNameText")]
    public TMPro.TMP_Text labelText;
    [FormerlySerializedAs("unselectedTextMat")]
    public Material unselectedLabelMaterial;
    public TMPro.TMP_Text lockText;

    [HideInInspector]
    public int srcPartIdx;

    /// <summary>
    /// Scale animation progress from 0 to 1; a value of 1 means idle.
    /// </summary>
    float t = 1.0f;
    private Material textMat; // private because text.fontSharedMaterial won't assign if the font is in a disabled go

    private Color baseTextColor;

    private bool isLocked;
    /// <summary>
    /// Lock wiggle progress from 0 to 1; a value of 1 means idle.
    /// </summary>
    private float lockT = 1.0f;

    private Vector3 startScale, targetScale;
    private bool selected;

    /// <summary>
    /// A locked item shows lockedReason on its lock text.
    /// </summary>
    public virtual void Init(string label, Sprite thumb, bool locked = false, string lockedReason = "")
    {
        thumbImg.sprite = thumb;

        if (labelText)
        {
            labelText.text = label;

            baseTextColor = labelText.color;
            labelText.color = baseTextColor;
            // The label's own material is kept, so SetSelected can restore it after showing
            // unselectedLabelMaterial.
            textMat = labelText.fontSharedMaterial;
        }

        // Setting this to 1 cancels any scale animation left over from an earlier use of the
        // button.
        t = 1.0f;

        // This call is virtual, so subclass lock handling also runs during Init.
        SetLocked(locked, lockedReason);
    }

    public virtual void SetSelected(bool selected)
    {
        if (labelText)
        {
            labelText.color = selected ? selectedLabelColor : unselectedLabelColor;
            labelText.fontSharedMaterial = selected ? textMat : unselectedLabelMaterial;
        }

        if (thumbImg)
        {
            thumbImg.color = selected ? selectedThumbColor : unselectedThumbColor;
        }

        // The animation starts from the current scale, so a change halfway through continues
        // smoothly instead of jumping.
        startScale = transform.localScale;
        targetScale = selected ?
            new Vector3(selectedScale, selectedScale, selectedScale) :
            new Vector3(unselectedScale, unselectedScale, unselectedScale);
        t = 0;
    }

    public virtual void SetLocked(bool locked, string reason = null)
    {
        isLocked = locked;
        if (lockImg)
        {
            lockImg.enabled = locked;
        }

        if (lockText)
        {
            lockText.enabled = locked;
            // A null reason keeps the current lock text, whereas an empty string clears it.
            if (locked && reason != null)
            {
                lockText.text = reason;
            }
        }
    }

    public bool IsLocked()
    {
        return isLocked;
    }

    virtual protected void DoUpdate()
    {
        if (t < 1)
        {
            // Both animations run over one second of frame time with elastic easing, which may
            // overshoot the target before settling.
            t = Mathf.Clamp01(t + Time.deltaTime);
            var e = bcUtil.ElasticLerp(0, 1, t, 0.3f, 0.075f);
            transform.localScale = Vector3.LerpUnclamped(startScale, targetScale, e);
        }

        if (lockT < 1)
        {
            lockT = Mathf.Clamp01(lockT + Time.deltaTime);
            var e = bcUtil.ElasticLerp(0, 1, lockT, 0.3f, 0.075f);

            float angle = 25;

            // sin(e·π) is 0 at both ends and peaks at 25 degrees in the middle, so the lock swings
            // out and returns to upright.
            lockImg.transform.localEulerAngles = new Vector3(0, 0, Mathf.Sin(e * Mathf.PI) * angle);
        }
    }

    public void WiggleLock()
    {
        // The wiggle needs a lock image, because DoUpdate rotates lockImg while lockT is below 1.
        if (lockImg != null)
        {
            lockT = 0;
        }
    }
}

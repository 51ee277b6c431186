/*
 * Skin button that grays out its thumbnail while locked, toggles a "new" marker, and drives the
 * base animations from its Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinBtn : SelectionBtnBase
{
    public Material grayScaleMat;
    public GameObject newNotification;

    public override void SetLocked(bool locked, string reason)
    {
        base.SetLocked(locked, reason);
        // A null material returns the Image to Unity's default UI material.
        thumbImg.material = locked ? grayScaleMat : null;
    }

    public void SetNew(bool isNew)
    {
        newNotification.SetActive(isNew);
    }

    void Update()
    {
        DoUpdate();
    }
}

/*
 * Pre-race banner that shows the level name on a first play or a "Take #N" count on retries. Show
 * plays the "Show" animation and records two deadlines in game time. Update plays "Hide" once the
 * first deadline passes and deactivates the object one second later.
 */
using UnityEngine;
using TMPro;

public class Prerace : MonoBehaviour
{
    public TMP_Text attemptNumber;
    public TMP_Text levelName;
    public float showTime = 1;

    private Animator anim;
    private bool showing;
    private float hideTime;
    private float inactiveTime;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void SetLevelName(string inName)
    {
        levelName.text = inName;
    }

    public void SetAttempt(int levelPlays)
    {
        // Only one label is shown: levelPlays 0 shows the level name, while levelPlays 2 shows
        // "Take #3".
        attemptNumber.enabled = levelPlays > 0;
        attemptNumber.text = "Take #" + (levelPlays + 1);
        levelName.enabled = levelPlays == 0;
    }

    public void Show(float showTime)
    {
        gameObject.SetActive(true);

        showing = true;
        hideTime = bcGame.gameTime + showTime;
        // The extra second gives the "Hide" animation time to play before the object is switched
        // off.
        inactiveTime = hideTime + 1;
        anim.Play("Show");
    }

    public void Hide()
    {
        showing = false;
        anim.Play("Hide");
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        // The showing flag makes Hide play only once per Show, even though Update keeps running
        // until deactivation.
        if (showing && bcGame.gameTime > hideTime)
        {
            Hide();
        }

        if (bcGame.gameTime > inactiveTime)
        {
            Deactivate();
        }
    }
}

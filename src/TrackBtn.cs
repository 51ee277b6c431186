/*
 * Track button that adds a row of star icons, a lock star and a "play" hint to the base selection
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackBtn : SelectionBtnBase
{
    public Image[] starIcons;
    public Sprite filledStar;
    public Sprite emptyStar;
	public Image lockStar;
    public Image playImg;

    public void SetCompletedPercent(int percent, int stars)
    {
        for (int i = 0; i < starIcons.Length; i++)
        {
            // Icons appear once any star is earned or the track is fully completed. For example, 2
            // stars on 5 icons shows 2 filled and 3 empty, and 100% with 0 stars shows all 5
            // empty.
            starIcons[i].enabled = (stars > 0 || percent == 100);
            starIcons[i].sprite = (stars > i) ? filledStar : emptyStar;
        }
    }

    public override void SetSelected(bool selected)
    {
        base.SetSelected(selected);

        for (int i = 0; i < starIcons.Length; i++)
        {
            starIcons[i].color = selected ?
                Color.white :
                unselectedThumbColor;
        }

        if (playImg)
        {
            // The play hint is shown only on the selected, unlocked track and only while
            // options.firstPlay is set.
            playImg.enabled = selected && !IsLocked() && bcGame.instance.options.firstPlay;
        }
    }

    public void SetLocked(bool locked, int starsNeeded, int starCount)
    {
        if (lockStar)
        {
            lockStar.enabled = locked;
        }

        // Builds the lock text as progress, e.g. "12 / 20" for 12 of 20 stars needed.
        string reason = "" + starCount + " / " + starsNeeded;

        // The base call is non-virtual, so the override below does not run and the lock star stays
        // as set above.
        base.SetLocked(locked, reason);
    }

    public override void SetLocked(bool locked, string reason = null)
    {
        if (lockStar)
        {
            // The string form, which Init also reaches through the virtual call, always hides the
            // lock star.
            lockStar.enabled = false;
        }

        base.SetLocked(locked, reason);
    }

    void Update()
    {
        DoUpdate();
    }
}

/*
 * Title screen that presses its continue button on its own after autoHideTime unless it has
 * already been hidden. On the first hide in the app's run, it schedules a jump of the music to
 * advanceMusicTime, timed to land on a quantized beat.
 */
using UnityEngine;
using Garletec;

public class TitleMenu : bcMenu {
    public MenuBtn continueButton;
    bool doAutoHide = true;
    public float autoHideTime = 5;
    public float advanceMusicTime = 16.0f;

    public float quantizeShift = 0.5f; // right of the beat
    public float quantize = 0.5f;

    /// <summary>
    /// Static, so the music jump happens only once per run across all title menu instances.
    /// </summary>
    private static bool first = true;

    void OnEnable()
    {
        Invoke("AutoHide", autoHideTime);
    }

    public override void Hide(MenuTransition transition)
    {
        if (first)
        {
            first = false;
            var songTime = bcGame.instance.soundSys.GetMusicTime();
            // The jump is scheduled only when more than one quantize step remains before
            // advanceMusicTime, so music already near or past that point is left alone.
            if (advanceMusicTime - songTime > quantize)
            {
                float advance = Utils.FloorToNearest(songTime, quantize) + quantizeShift;
                // If the floored beat plus the shift is already behind the song time, the ceiling
                // beat is used, so the wait aims at a point not yet reached.
                if (advance < songTime)
                {
                    advance = Utils.CeilToNearest(songTime, quantize) + quantizeShift;
                }

                Async.Wait(advance - songTime, () =>
                {
                    bcGame.instance.soundSys.SetMusicTime(advanceMusicTime);
                });
            }
        }
        
        base.Hide(transition);
        // Clearing this makes the pending Invoke of AutoHide do nothing.
        doAutoHide = false;
    }

    void AutoHide()
    {
        if (doAutoHide)
        {
            continueButton.DoAction();
        }
    }
}

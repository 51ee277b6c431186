/*
 * Post-race panel with two modes. The finished mode fills stars one by one in a coroutine, with
 * effects and a five-star celebration. The failed mode shows the percent reached on a slider. In
 * both modes the buttons stay hidden until Update sees the level finished and no achievements
 * pending. A banner ad placement then begins once the achievement banner is gone, and it ends when
 * the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Garletec;

public class RaceOverMenu : MonoBehaviour
{
    public GameObject newBestTime;
    public TMPro.TMP_Text msg;
    public GameObject buttons;
    public Image solidBG;
    public Slider percentSlider;
    public Image fiveStarDarkener;

    public GameObject[] stars;
    public Transform[] starGlows;
    public Sprite filledStar;
    public Sprite emptyStar;
    public ParticleExtras starShowFX;
    public AudioClip starSnd;
    public AudioClip[] starSnds;
    public AudioClip[] starTailSnds;
    public int testStars = -1;
    public float starStartDelay = 0.5f;
    public float starNextDelay = 0.5f;

    private Animator anims;
    private bcGame game;
    private float lastFXTime = -100;

    void Awake()
    {
        game = bcGame.GetInstance();
        anims = GetComponent<Animator>();
    }

    void Start()
    {
        // Pre-caches five instances of the star effect, so the star sequence can spawn it without
        // creating new ones.
        game.particleMgr.CacheFX(starShowFX, 5);
    }

    void OnDisable()
    {
        game.ads.EndBannerPlacement(false);
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }

    public void ShowRaceFinishedGUI(string message, bool newBest, int numStars)
    {
        gameObject.SetActive(true);

        msg.text = message;
        percentSlider.gameObject.SetActive(false);
        buttons.SetActive(false);
        // The solid background, darkener and glows are reset here, so a five-star run does not
        // leave them on for the next result.
        fiveStarDarkener.gameObject.SetActive(false);
        solidBG.enabled = true;

        newBestTime.SetActive(false);
        foreach (Transform starGlow in starGlows)
        {
            starGlow.gameObject.SetActive(false);
        }

        // Practice runs show no stars, so achievement toasts are shown at once rather than at the
        // end of the star sequence.
        if (game.options.isPracticeMode)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(false);
            }

            game.achievements.ShowNewToasts(true);
        }
        else
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(true);
                Image img = stars[i].GetComponent<Image>();
                img.sprite = emptyStar;
            }

            // In the editor, a non-negative testStars overrides the real count so the star
            // sequence can be previewed.
            if (Application.isEditor && testStars >= 0)
            {
                numStars = testStars;
            }
            StartCoroutine(FillStars(numStars));
        }

        if (anims)
        {
            anims.Play("PostRaceShow");
        }
    }

    private IEnumerator FillStars(int numStars)
    {
        // Each star gets its filled sprite, an effect and a sound. All stars but the last then
        // wait starNextDelay. The last star triggers the toasts and either the five-star effects
        // or a tail sound.
        yield return new WaitForSeconds(starStartDelay);

        // Clamped so a count above the number of star objects cannot index past the array. With
        // zero stars the loop never runs, so no toasts are shown from this path.
        numStars = Mathf.Min(numStars, stars.Length);
        for (int i = 0; i < numStars; i++)
        {
            Image img = stars[i].GetComponent<Image>();
            img.sprite = filledStar;
            var fxPos = stars[i].GetComponent<RectTransform>().position;
            game.particleMgr.SpawnFX(starShowFX, fxPos, ref lastFXTime);

            if (!game.levelMgr.disableStarSequenceSounds)
            {
                // The sound index is clamped to the last clip, e.g. with 3 clips the fourth and
                // fifth stars both use starSnds[2].
                var snd = starSnds[Mathf.Min(i, starSnds.Length - 1)];
                game.soundSys.PlaySoundAtPos(snd, fxPos);
            }
            
            if (i == numStars - 1)
            {
                game.achievements.ShowNewToasts(true);
                // Index 4 is the fifth star, which gets the camera wobble, glows, darkener and the
                // five-star animation instead of a tail sound.
                if (i == 4)
                {
                    game.gameCamera.Wobble(wobbles:8, power:0.05f, uniformTime:1.5f);
                    foreach (Transform starGlow in starGlows)
                    {
                        starGlow.gameObject.SetActive(true);
                    }

                    if (anims)
                    {
                        anims.Play("PostRaceFiveStars");
                    }

                    fiveStarDarkener.gameObject.SetActive(true);
                    float t = 0;
                    // Grows the glows from 0.95 to 1.15 over about one second of frame time,
                    // yielding once per frame.
                    while (t < 1)
                    {
                        t += Time.deltaTime;
                        float val = Mathf.Lerp(0.95f, 1.15f, t);
                        foreach (Transform starGlow in starGlows)
                        {
                            starGlow.localScale = new Vector3(val, val, val);
                        }
                        yield return null;
                    }
                }
                else
                {
                    if (!game.levelMgr.disableStarSequenceSounds)
                    {
                        var endSnd = starTailSnds[Mathf.Min(i, starTailSnds.Length - 1)];
                        game.soundSys.PlaySoundAtPos(endSnd, fxPos);
                    }
                }
            }
            else
            {
                yield return new WaitForSeconds(starNextDelay);
            }
        }
    }

    public void Update()
    {
        if (!buttons.activeSelf)
        {
            // Reveal the buttons if the race finished and there are no achievements showing
            if (game.IsLevelStatus(LevelStatus.FINISHED) && !game.achievements.achievementsPending)
                ShowButtons();
        }
    }

    public void ShowButtons()
    {
        buttons.SetActive(true);
        // The ad banner waits until the achievement banner is gone. It is skipped if the panel was
        // hidden during the wait.
        Async.WaitForCondition(this, ()=> { return !game.achievements.bannerPanel.IsShowing(); }, ()=>
        { 
            if(this.gameObject.activeInHierarchy)
            {
                game.ads.BeginBannerPlacement();
            }
        });
    }

    public void ShowRaceFailedGUI(int percent, bool newBest)
    {
        game.achievements.ShowNewToasts(true);
        gameObject.SetActive(true);

        // The size tag makes the percent sign 25 units smaller than the number.
        string percentString =
            percent +
            "<size=-25> %</size>";

        msg.text = percentString;
        percentSlider.gameObject.SetActive(true);
        // Maps 0..100 onto the slider, e.g. 42 gives 0.42.
        percentSlider.normalizedValue = percent / 100f;
        buttons.SetActive(false);
        solidBG.enabled = false;

        newBestTime.SetActive(newBest);
        if (newBest)
        {
            Animator anim = newBestTime.GetComponent<Animator>();
            // Layer 0 at normalized time 0 restarts the animation from its start even if it is
            // already playing.
            anim.Play("NewBest", 0, 0);
        }

        foreach (var star in stars)
        {
            star.SetActive(false);
        }

        if (anims)
        {
            anims.Play("PostRaceInstantShow");
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

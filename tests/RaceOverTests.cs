/*
 * Tests the post-race menu. A finish fills the stars one at a time, each with a spark effect and a
 * sound, then plays a tail sound, or a five-star celebration instead. Practice mode shows no
 * stars, and a failure shows the percent reached. Achievement toasts follow the stars; the buttons
 * wait for the level to finish and for pending toasts, and a banner ad comes a few seconds later
 * only while the menu stays up. The constructor earns one achievement so a toast is pending, and
 * hides the menu so each test starts from hidden.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceOverTests : SceneTest
{
    readonly RaceOverMenu menu;
    readonly AudioClip snd = new AudioClip(), tail = new AudioClip();

    public RaceOverTests()
    {
        menu = Add<RaceOverMenu>("RaceOver");
        menu.gameObject.AddComponent<Animator>();
        menu.msg = menu.gameObject.AddComponent<TMP_Text>();
        menu.buttons = Add<Image>("Buttons", menu).gameObject;
        menu.solidBG = Add<Image>("BG", menu);
        menu.percentSlider = Add<Slider>("Slider", menu);
        menu.fiveStarDarkener = Add<Image>("Darkener", menu);
        menu.newBestTime = Add<Animator>("NewBest", menu).gameObject;
        menu.stars = Enumerable.Range(0, 5).Select(i => Add<Image>("Star", menu).gameObject).ToArray();
        menu.starGlows = new[] { Add<Image>("Glow", menu).transform };
        menu.filledStar = new Sprite();
        menu.emptyStar = new Sprite();
        menu.starShowFX = Add<ParticleExtras>("FX", menu);
        Add<ParticleSystem>("Sparks", menu.starShowFX);
        menu.starSnds = new[] { snd };
        menu.starTailSnds = new[] { tail };
        game.achievements.Earn("Finish a race");
        Wake();
        menu.Hide();
    }

    /// <summary>
    /// Filled counts stars with the filled sprite, Played counts playing sources of one clip,
    /// Effects counts playing particle systems under the particle manager, and State names
    /// whichever of two animator states is current, throwing if neither.
    /// </summary>
    int Filled() => menu.stars.Count(s => s.GetComponent<Image>().sprite == menu.filledStar);
    int Played(AudioClip clip) => Object.FindObjectsOfType<AudioSource>().Count(a => a.clip == clip && a.isPlaying);
    int Effects() => game.particleMgr.GetComponentsInChildren<ParticleSystem>().Count(p => p.isPlaying);
    bool Banner() => game.achievements.bannerPanel.IsShowing();
    string State() => new[] { "PostRaceShow", "PostRaceFiveStars" }.First(menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName);

    [Fact]
    public void FinishedFillsStarsOneByOneThenShowsToasts()
    {
        menu.ShowRaceFinishedGUI("Finished!", false, 3);
        Assert.Equal("Finished!", menu.msg.text);
        Assert.All(menu.stars, s => Assert.True(s.activeSelf));
        Assert.Equal(0, Filled());
        Run(0.55f);
        // Only one star clip is set, so each filled star plays snd: one star by 0.55 seconds, and
        // no toast yet.
        Assert.Equal((1, 1, 1), (Filled(), Effects(), Played(snd)));
        Assert.False(Banner());
        Run(1);
        // By 1.55 seconds all three stars are filled, each with its own spark and sound, the tail
        // sound has played once and the toast is up.
        Assert.Equal((3, 3, 3, 1), (Filled(), Effects(), Played(snd), Played(tail)));
        Assert.True(Banner());
        Assert.False(menu.starGlows[0].gameObject.activeSelf);
        Assert.False(menu.fiveStarDarkener.gameObject.activeSelf);
        Assert.Equal("PostRaceShow", State());
    }

    [Fact]
    public void FiveStarsCelebrateInsteadOfTheTailSound()
    {
        var cam = game.gameCamera.transform;
        menu.ShowRaceFinishedGUI("Finished!", true, 5);
        // By 2.55 seconds all five are filled, with glow, darkener and the five-star state and no
        // tail sound.
        Run(2.55f);
        Assert.Equal((5, 0), (Filled(), Played(tail)));
        Assert.True(menu.starGlows[0].gameObject.activeSelf);
        Assert.True(menu.fiveStarDarkener.gameObject.activeSelf);
        Assert.Equal("PostRaceFiveStars", State());
        Run(0.1f);
        // The camera is shaken a moment later and is back at 0 within 1.5 seconds, with the glow
        // scaled to 1.15.
        Assert.NotEqual(0, cam.localPosition.y);
        Run(1.5f);
        Assert.Equal(0, cam.localPosition.y);
        Assert.Equal(1.15f, menu.starGlows[0].localScale.x, 2);
    }

    [Fact]
    public void PracticeModeShowsNoStarsAndToastsAtOnce()
    {
        game.options.isPracticeMode = true;
        menu.ShowRaceFinishedGUI("Practice", false, 3);
        // In practice mode the toast shows at once, and three seconds later no star is visible and
        // no star sound has played.
        Assert.True(Banner());
        Run(3);
        Assert.All(menu.stars, s => Assert.False(s.activeSelf));
        Assert.Equal(0, Played(snd));
    }

    [Fact]
    public void FailedShowsPercentNewBestAndToasts()
    {
        menu.ShowRaceFailedGUI(42, true);
        // The percent is the message text, and 42 puts the slider at 42/100 = 0.42; with newBest
        // true the new-best animator enters NewBest.
        Assert.Equal("42<size=-25> %</size>", menu.msg.text);
        Assert.True(menu.percentSlider.gameObject.activeSelf);
        Assert.Equal(0.42f, menu.percentSlider.normalizedValue);
        Assert.True(menu.newBestTime.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("NewBest"));
        Assert.All(menu.stars, s => Assert.False(s.activeSelf));
        Assert.False(menu.solidBG.enabled);
        Assert.True(Banner());
    }

    [Fact]
    public void ButtonsWaitForTheFinishAndAdsForTheBanner()
    {
        menu.ShowRaceFailedGUI(42, false);
        // While the level is still RACING the buttons stay hidden; they show within 0.1 seconds of
        // FINISHED, and the banner ad follows after a further 3 seconds until Hide removes it.
        game.levelStatus = LevelStatus.RACING;
        Run(0.5f);
        Assert.False(menu.buttons.activeSelf);
        game.levelStatus = LevelStatus.FINISHED;
        Run(0.1f);
        Assert.True(menu.buttons.activeSelf);
        Assert.False(game.ads.bannerShowing);
        Run(3);
        Assert.True(game.ads.bannerShowing);
        menu.Hide();
        Assert.False(game.ads.bannerShowing);
    }

    [Fact]
    public void PendingToastsHoldTheButtonsAndAHiddenMenuGetsNoAd()
    {
        game.levelStatus = LevelStatus.FINISHED;
        menu.ShowRaceFailedGUI(42, false);
        menu.buttons.SetActive(false);
        // An achievement earned after the menu opened keeps the buttons hidden until ShowNewToasts
        // runs.
        game.achievements.Earn("Fail a race");
        Run(0.5f);
        Assert.False(menu.buttons.activeSelf);
        game.achievements.ShowNewToasts(true);
        Run(0.1f);
        Assert.True(menu.buttons.activeSelf);
        // Hiding the menu before the ad delay ends means no ad appears even 5 seconds later.
        menu.Hide();
        Run(5);
        Assert.False(game.ads.bannerShowing);
    }
}

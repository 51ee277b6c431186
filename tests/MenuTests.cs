/*
 * Exercises four menu components in a simulated scene, mostly by advancing simulated time with Run
 * and checking which objects are active and what they show. The title screen hands over to the
 * next menu after a delay or on a button press, and moves the music forward once. The stats page
 * turns saved level records and skins into one line per total. The pre-race banner names the level
 * or the attempt and then animates out and deactivates. The picture roll slides in new sprites on
 * a timer only while its object is active.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    (TitleMenu, bcMenu) Title(bool active)
    {
        var next = Add<bcMenu>("Next");
        next.gameObject.SetActive(false);
        var title = Add<TitleMenu>("Title");
        title.autoHideTime = 2;
        title.continueButton = Add<MenuBtn>("Continue", title);
        // Gives the continue button a Button so the second run can fire its onClick directly.
        title.continueButton.gameObject.AddComponent<Button>();
        title.continueButton.targetMenu = next;
        title.gameObject.SetActive(active);
        return (title, next);
    }

    // TitleMenu's static first: the music jumps on the first hide of the process only, so both runs share one test.
    [Fact]
    public void TitleContinuesByItselfJumpsMusicOnceAndAPressStopsTheAutoPress()
    {
        // The first title starts shown and is left to time out; the second starts hidden and is
        // later continued by a press.
        var (title, next) = Title(true);
        var (pressed, pressedNext) = Title(false);
        var music = game.soundSys.music;
        // Starting the clip at 1.7 seconds puts it at about 3.8 when the title hides 2.1 seconds
        // later, just before the point where the jump is checked.
        music.time = 1.7f;
        music.Play();
        Wake();
        Run(1.9f);
        Assert.True(title.gameObject.activeSelf);
        Assert.False(next.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(title.gameObject.activeSelf);
        Assert.True(next.gameObject.activeSelf);
        float before = music.time;
        // Steps one frame at a time until the clip passes 10 seconds, keeping the last time below
        // that in before. With Time.time < 4 as a cap, the asserts show the jump comes at about 4
        // seconds into the clip and lands at about 16.
        while (music.time < 10 && Time.time < 4) { before = music.time; Engine.Frame(dt); }
        Assert.InRange(before, 3.98f, 4.02f);
        Assert.InRange(music.time, 16f, 16.02f);

        // Pressing after 1 second, inside the 2-second delay, continues at once. Running 2 more
        // seconds past the deadline leaves pressedNext hidden, so the press cancelled the
        // automatic continue.
        pressed.Show(false, MenuTransition.NONE);
        Run(1);
        pressed.continueButton.GetComponent<Button>().onClick.Invoke();
        Assert.False(pressed.gameObject.activeSelf);
        Assert.True(pressedNext.gameObject.activeSelf);
        pressedNext.Hide(MenuTransition.NONE);
        Run(2);
        Assert.False(pressedNext.gameObject.activeSelf);
        // No second jump: about 16 plus the 1 + 2 seconds played since gives roughly 19.
        Assert.InRange(music.time, 19f, 20f);
    }

    [Fact]
    public void StatsMenuShowsTotalsOneALine()
    {
        var stats = Add<StatsMenu>("Stats");
        stats.statsText = stats.gameObject.AddComponent<TMP_Text>();
        stats.gameObject.SetActive(false);
        game.customization.skins = new[]
        {
            new Customization.Skin { unlocked = true },
            new Customization.Skin(),
            new Customization.Skin { visible = false, unlocked = true },
        };
        game.GetComponent<LevelStats>().levels = new List<LevelStats.Record>
        {
            new LevelStats.Record { stars = 3, percentComplete = 100, plays = 2, seconds = 3600, deaths = 1, jumps = 50, squaresChanged = 200 },
            new LevelStats.Record { stars = 1, percentComplete = 40, plays = 5, seconds = 125, deaths = 4, jumps = 70, squaresChanged = 90 },
        };
        Wake();
        stats.Show(true, MenuTransition.NONE);
        string s = "<size=-10>* </size>";
        // Totals of the two records: stars 3+1 give 4, plays 2+5 give 7, and seconds 3600+125 =
        // 3725 show as 1, 02 and 05 split by the small star marks. Deaths 1+4 give 5, jumps 50+70
        // give 120 and squares 200+90 give 290. The skin line reads 1 of 2, so the skin with
        // visible false is counted in neither number.
        Assert.Equal("4 <size=-10>of 50</size>\n1 <size=-10>of 10</size>\n1 <size=-10>of 2</size>\n7\n" +
            "1" + s + "02" + s + "05\n5\n120\n290", stats.statsText.text);
    }

    [Fact]
    public void PreraceNamesTheAttemptAndHidesAfterItsTime()
    {
        var pre = Add<Prerace>("Prerace");
        var anim = pre.gameObject.AddComponent<Animator>();
        pre.attemptNumber = Add<TMP_Text>("Attempt", pre);
        pre.levelName = Add<TMP_Text>("Name", pre);
        Wake();
        pre.SetLevelName("Canyon");
        // Attempt 0 shows only the level name. A later attempt shows the number plus one and hides
        // the name, so 2 reads Take #3.
        pre.SetAttempt(0);
        Assert.True(pre.levelName.enabled);
        Assert.False(pre.attemptNumber.enabled);
        pre.SetAttempt(2);
        Assert.Equal("Take #3", pre.attemptNumber.text);
        Assert.True(pre.attemptNumber.enabled);
        Assert.False(pre.levelName.enabled);

        // Show(1) keeps the Show state for about a second, then plays Hide with the object still
        // active, and the object is inactive within one more second.
        pre.Show(1);
        Run(0.9f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Show"));
        Run(0.2f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Hide"));
        Assert.True(pre.gameObject.activeSelf);
        Run(1);
        Assert.False(pre.gameObject.activeSelf);
    }

    [Fact]
    public void PostcardRollSwapsPicturesWhileActive()
    {
        var roll = Add<PostcardRoll>("Roll");
        roll.image = Add<Image>("Picture", roll);
        roll.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        roll.image.sprite = roll.sprites[0];
        Wake();
        // The image rests at x 0 until about 3.4 seconds, is sliding between 3.4 and 3.7 with the
        // old sprite still set, has the next sprite by 3.9 and is back at 0 a second later.
        Run(3.4f);
        Assert.Equal(0, roll.image.transform.localPosition.x);
        Run(0.3f);
        Assert.InRange(roll.image.transform.localPosition.x, 100, 600);
        Assert.Same(roll.sprites[0], roll.image.sprite);
        Run(0.2f);
        Assert.Same(roll.sprites[1], roll.image.sprite);
        Run(1);
        Assert.Equal(0, roll.image.transform.localPosition.x, 3);
        Run(3.7f);
        Assert.Same(roll.sprites[2], roll.image.sprite);
        // Once inactive, ten more seconds bring no further swap.
        roll.gameObject.SetActive(false);
        Run(10);
        Assert.Same(roll.sprites[2], roll.image.sprite);
    }
}

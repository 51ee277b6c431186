/*
 * Tests the horizontal selection scroller and the track and skin buttons in a live scene. Each
 * test builds its parts with Add, calls Wake, then drives them by calls and simulated frames.
 * ScrollerMenu relays each frame to the scroller and records the menu callbacks as strings, so
 * tests can compare the exact order of hover and select reports.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : SceneTest
{
    /// <summary>A menu holding a scroller, as the level and skin menus do: it runs it and hears from it.</summary>
    class ScrollerMenu : bcMenu
    {
        /// <summary>
        /// Ticked from this menu's Update, so the scroller only advances as Engine.Frame runs
        /// frames.
        /// </summary>
        public SelectionScroller scroller;
        /// <summary>
        /// Each entry is "hover srcIdx" or "select srcIdx directClick", in the order the scroller
        /// reported it.
        /// </summary>
        public List<string> told = new List<string>();
        public override void ScrollerHoverItemChanged(int srcIdx) => told.Add("hover " + srcIdx);
        public override void ScrollerItemSelected(int srcIdx, bool directClick) => told.Add("select " + srcIdx + " " + directClick);
        void Update() => scroller.OnUpdate();
    }

    /// <summary>
    /// Fills in the four child parts every selection button refers to: thumb, lock image, lock text
    /// and label.
    /// </summary>
    T Btn<T>(string name) where T : SelectionBtnBase
    {
        var b = Add<T>(name);
        b.thumbImg = Add<Image>("Thumb", b);
        b.lockImg = Add<Image>("Lock", b);
        b.lockText = Add<TMP_Text>("LockText", b);
        b.labelText = Add<TMP_Text>("Label", b);
        return b;
    }

    (ScrollerMenu, SelectionScroller, SkinBtn[]) Scroller()
    {
        var menu = Add<ScrollerMenu>("Menu");
        // Nested under the menu, with its view, content and next/prev buttons as children, as
        // SelectionScroller expects.
        var s = menu.scroller = Add<SelectionScroller>("Scroller", menu);
        s.scrollView = Add<ScrollRect>("View", s);
        ((RectTransform)s.scrollView.transform).sizeDelta = new Vector2(1000, 300);
        s.scrollContent = Add<Image>("Content", s.scrollView).gameObject;
        s.nextBtn = Add<Button>("Next", s);
        s.prevBtn = Add<Button>("Prev", s);
        // Ten skin buttons; the loop below gives item i the source index i*2, so positions and
        // source indices differ.
        var items = Enumerable.Range(0, 10).Select(i => Btn<SkinBtn>("Skin")).ToArray();
        // A Button is added to each item so tests can click it through onClick.
        foreach (var b in items) b.gameObject.AddComponent<Button>();
        // The scene is activated before Init and AddItem run.
        Wake();
        s.Init(menu, 10);
        for (int i = 0; i < 10; i++) s.AddItem(items[i], i * 2);
        return (menu, s, items);
    }

    // Items skip source indices (a hidden skin), so the parent must hear srcPartIdx, not the position.
    [Fact]
    public void ScrollerSizesPlacesAndTellsTheMenuTheSourceIndex()
    {
        var (menu, s, items) = Scroller();
        // The view is 1000 wide, so 3340 of content leaves 2340 to scroll. That is the divisor on
        // the last steps.
        Assert.Equal(3340, s.scrollContent.GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(260, ((RectTransform)items[1].transform).anchoredPosition.x - ((RectTransform)items[0].transform).anchoredPosition.x);

        items[2].GetComponent<Button>().onClick.Invoke();
        Run(1);
        // Clicking item 2 reports select 4 at once. Then hover 2 and hover 4 come as the view
        // moves past item 1 and settles on item 2.
        Assert.Equal(new[] { "select 4 True", "hover 2", "hover 4" }, menu.told);
        Assert.Equal((2, 4), (s.selectedItem, s.GetSelectedItemIdx()));
        Assert.Equal(1.1f, items[2].transform.localScale.x, 3);
        Assert.Equal(1f, items[0].transform.localScale.x, 3);

        menu.told.Clear();
        // The arrows move one item and report select with directClick false: item 3 (source 6),
        // then back to item 2 (source 4).
        s.OnNextItemClick();
        Run(1);
        s.OnPrevItemClick();
        Run(1);
        Assert.Equal(new[] { "select 6 False", "hover 6", "select 4 False", "hover 4" }, menu.told);

        menu.told.Clear();
        s.selectOnScroll = true;
        // 7*260/2340 puts item 7 (source 14) at the centre. With selectOnScroll set, one frame
        // reports hover and then select.
        s.scrollView.horizontalNormalizedPosition = 7 * 260 / 2340f;
        Engine.Frame(dt);
        Assert.Equal(new[] { "hover 14", "select 14 False" }, menu.told);
    }

    [Fact]
    public void ScrollerSwitchesJumpsResetsUnlocksAndWiggles()
    {
        var (menu, s, items) = Scroller();
        // Item 3 is locked and the scroller disabled. The click still reports select 6 True to the
        // menu, but selectedItem stays 0.
        items[3].SetLocked(true, "Locked");
        s.SetEnabled(false);
        Engine.Frame(dt);
        Assert.False(s.nextBtn.interactable || s.prevBtn.interactable || s.scrollView.enabled);
        items[3].GetComponent<Button>().onClick.Invoke();
        Run(1);
        Assert.Equal((0, "select 6 True"), (s.selectedItem, menu.told.Single()));

        s.SetEnabled(true);
        // Scrolling to the last item, 9, gives a normalized position of 1 and disables Next.
        s.SetScrollPosition(9);
        Engine.Frame(dt);
        Assert.Equal((1f, 9), (s.scrollView.horizontalNormalizedPosition, s.selectedItem));
        Assert.False(s.nextBtn.interactable);
        s.ResetScroll();
        Engine.Frame(dt);
        Assert.Equal(0, s.selectedItem);

        // After a quarter second the lock image of item 3 is rotated. UnlockAllItems then clears
        // the lock flag and hides the lock image.
        s.WiggleLock(3);
        Run(0.25f);
        Assert.NotEqual(0, items[3].lockImg.transform.localEulerAngles.z);
        s.UnlockAllItems();
        Assert.False(items[3].IsLocked() || items[3].lockImg.enabled);
    }

    [Fact]
    public void TrackButtonShowsStarsLockAndPlayHint()
    {
        var b = Btn<TrackBtn>("Track");
        b.starIcons = Enumerable.Range(0, 3).Select(i => Add<Image>("Star", b)).ToArray();
        (b.filledStar, b.emptyStar) = (new Sprite(), new Sprite());
        b.lockStar = Add<Image>("LockStar", b);
        b.playImg = Add<Image>("Play", b);
        b.unselectedThumbColor = Color.black;
        game.options.firstPlay = true;
        Wake();
        b.Init("Canyon", new Sprite());
        // 60% with 2 stars earned enables all three icons: two filled, one empty.
        b.SetCompletedPercent(60, 2);
        Assert.All(b.starIcons, i => Assert.True(i.enabled));
        Assert.Equal(new[] { b.filledStar, b.filledStar, b.emptyStar }, b.starIcons.Select(i => i.sprite));
        // With firstPlay set, selecting shows the play hint, whitens the stars and scales to 1.1.
        // Deselecting restores unselectedThumbColor and scale 1.
        b.SetSelected(true);
        Run(1);
        Assert.True(b.playImg.enabled);
        Assert.Equal((Color.white, 1.1f), (b.starIcons[0].color, b.transform.localScale.x));
        b.SetSelected(false);
        Run(1);
        Assert.Equal((Color.black, 1f, false), (b.starIcons[0].color, b.transform.localScale.x, b.playImg.enabled));

        // Lock text reads "have / need". A locked button keeps the play hint hidden even when
        // selected.
        b.SetLocked(true, 20, 12);
        Assert.Equal("12 / 20", b.lockText.text);
        Assert.True(b.lockStar.enabled && b.lockImg.enabled && b.lockText.enabled);
        b.SetSelected(true);
        Assert.False(b.playImg.enabled);
    }

    [Fact]
    public void TrackStarsShowOnlyWhenEarnedOrComplete()
    {
        var b = Btn<TrackBtn>("Track");
        b.starIcons = new[] { Add<Image>("Star", b) };
        b.lockStar = Add<Image>("LockStar", b);
        Wake();
        // With no stars earned, the single star shows only once completion reaches 100.
        b.SetCompletedPercent(99, 0);
        Assert.False(b.starIcons[0].enabled);
        b.SetCompletedPercent(100, 0);
        Assert.True(b.starIcons[0].enabled);
        b.SetLocked(true, 20, 12);
        // Locking again with null leaves the earlier "12 / 20" text and hides the lock star.
        b.SetLocked(true, null);
        Assert.Equal("12 / 20", b.lockText.text);
        Assert.False(b.lockStar.enabled);
    }

    [Fact]
    public void SkinButtonGreysWhenLockedAndShowsItsReason()
    {
        var b = Btn<SkinBtn>("Skin");
        b.grayScaleMat = new Material((Shader)null);
        b.newNotification = Add<Image>("New", b).gameObject;
        Wake();
        // Locked at Init: the thumb takes grayScaleMat and the reason goes into lockText.
        // Unlocking sets the material back to null.
        b.Init("Stripes", new Sprite(), true, "Win 3 races");
        Assert.Same(b.grayScaleMat, b.thumbImg.material);
        Assert.Equal("Win 3 races", b.lockText.text);
        Assert.True(b.lockText.enabled);
        b.SetLocked(false, null);
        Assert.Null(b.thumbImg.material);
        Assert.False(b.lockImg.enabled);
        b.SetNew(true);
        Assert.True(b.newNotification.activeSelf);
        b.SetNew(false);
        Assert.False(b.newNotification.activeSelf);
        // Unselected labels are black. Once selected they turn white and the button scales to 1.1.
        b.SetSelected(false);
        Assert.Equal(Color.black, b.labelText.color);
        b.SetSelected(true);
        Run(1);
        Assert.Equal((Color.white, 1.1f), (b.labelText.color, b.transform.localScale.x));
    }
}

/*
 * Stats screen that rebuilds a multi-line text each time it is shown, using the LevelStats and
 * Customization objects found in the scene at Awake. The lines are, in order: stars, levels
 * complete, skins unlocked, total plays, total time, deaths, jumps and squares changed.
 */
using UnityEngine;
using TMPro;

public class StatsMenu : bcMenu
{
    public TMP_Text statsText;

    private LevelStats levelStats;
    private Customization custom;

    protected override void Awake()
    {
        base.Awake();
        levelStats = FindObjectOfType<LevelStats>();
        custom = FindObjectOfType<Customization>();
    }

    public override void Show(bool initial, MenuTransition transition)
    {
        base.Show(initial, transition);
        UpdateStatsText();
    }

    private void UpdateStatsText()
    {
        // The totals assume 10 levels with 5 stars each, so the first line reads "N of 50".
        var totalLevels = 10;

        string stats = "";
        // The size tags shrink the "of N" part by 10 units relative to the count.
        stats += levelStats.GetTotalStars() + " <size=-10>of " + totalLevels * 5 + "</size>";
        stats += "\n" + levelStats.GetLevelsComplete() + " <size=-10>of " + totalLevels + "</size>";
        stats += "\n" + custom.GetNumSkinsUnlocked() + " <size=-10>of " + custom.GetNumVisibleSkins() + "</size>";
        stats += "\n" + levelStats.GetTotalPlays(); 
        stats += "\n" + bcUtil.GetTimeString(levelStats.GetTotalSeconds(), "<size=-10>* </size>");
        stats += "\n" + levelStats.GetTotalDeaths();
        stats += "\n" + levelStats.GetTotalJumps();
        stats += "\n" + levelStats.GetTotalSquaresChanged();

        statsText.text = stats;            
    }
}

/*
 * Builds the opening scene by hand under an inactive root, fills in the fields a loaded scene
 * would hold, and activates the root so Awake runs with them set. Main then steps 7 * 60 frames of
 * 1/60 s and logs each menu's change of visibility, the stats text, and any jump in the music
 * time.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the opening scene: makes its objects, sets the fields the scene would set,
/// and runs frames, printing what a player would see.
/// </summary>
public static class OpeningScene
{
    /// <summary>A new object under parent, holding a T; under an inactive parent its Awake waits.</summary>
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        // False keeps the local position at zero; under an inactive parent, AddComponent defers
        // Awake.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>The game object with its parts, as the scene holds it.</summary>
    public static bcGame MakeGame(Transform parent)
    {
        var game = Add<bcGame>("Game", parent);
        var go = game.gameObject;
        game.customization = go.AddComponent<Customization>();
        go.AddComponent<LevelStats>();
        game.particleMgr = go.AddComponent<ParticleMgr>();
        game.ads = go.AddComponent<Ads>();
        game.levelMgr = go.AddComponent<LevelMgr>();
        game.soundSys = go.AddComponent<SoundSys>();
        game.soundSys.music = go.AddComponent<AudioSource>();
        game.gameCamera = Add<GameCamera>("Camera", parent);
        game.achievements = go.AddComponent<Achievements>();
        var banner = game.achievements.bannerPanel = Add<BannerPanel>("Banner", parent);
        banner.label = banner.gameObject.AddComponent<TMP_Text>();
        banner.gameObject.SetActive(false);
        return game;
    }

    public static void Main()
    {
        var scene = new GameObject("Scene");
        // Inactive while building, so no Awake runs before the fields below are filled.
        scene.SetActive(false);
        var game = MakeGame(scene.transform);
        // Classic is visible and unlocked, Stripes visible but locked, and Secret hidden, which
        // gives two visible skins and one counted as unlocked.
        game.customization.skins = new[]
        {
            new Customization.Skin { texture = new Texture { name = "Classic" }, unlocked = true },
            new Customization.Skin { texture = new Texture { name = "Stripes" } },
            new Customization.Skin { texture = new Texture { name = "Secret" }, visible = false, unlocked = true },
        };
        game.GetComponent<LevelStats>().levels = new List<LevelStats.Record>
        {
            new LevelStats.Record { stars = 3, percentComplete = 100, plays = 4, seconds = 95.5f, deaths = 3, jumps = 120, squaresChanged = 340 },
            new LevelStats.Record { stars = 5, percentComplete = 100, plays = 2, seconds = 61, deaths = 1, jumps = 80, squaresChanged = 210 },
            new LevelStats.Record { percentComplete = 64, plays = 6, seconds = 130, deaths = 6, jumps = 150, squaresChanged = 400 },
        };
        game.soundSys.music.Play();

        var stats = Add<StatsMenu>("StatsMenu", scene.transform);
        stats.statsText = stats.gameObject.AddComponent<TMP_Text>();
        stats.gameObject.SetActive(false);
        var title = Add<TitleMenu>("TitleMenu", scene.transform);
        title.continueButton = Add<MenuBtn>("Continue", title.transform);
        // Added after the MenuBtn yet still found, since MenuBtn's Awake, which looks it up, waits
        // for the scene's activation.
        title.continueButton.gameObject.AddComponent<Button>();
        title.continueButton.targetMenu = stats;
        scene.SetActive(true);

        var menus = new bcMenu[] { title, stats };
        var shown = new bool[menus.Length];
        float music = 0, dt = 1 / 60f;
        for (int frame = 0; frame < 7 * 60; frame++)
        {
            Engine.Frame(dt);
            float now = game.soundSys.GetMusicTime();
            for (int i = 0; i < menus.Length; i++)
            {
                // shown starts false, so the first frame logs TitleMenu as showing.
                if (shown[i] == menus[i].gameObject.activeSelf) continue;
                shown[i] = !shown[i];
                Console.WriteLine($"{Time.time,5:F2} s  {menus[i].name} {(shown[i] ? "shows" : "hides")} (music at {music:F2} s)");
                // Nine spaces match the width of the time prefix (five for the time, then " s" and
                // two spaces), so the stats lines sit under the message.
                if (menus[i] == stats && shown[i]) Console.WriteLine("         " + stats.statsText.text.Replace("\n", "\n         "));
            }
            // The engine adds dt to a playing source after the updates, so a steady track reads
            // music + dt; a menu setting it to 10 mid-frame gives now = 10 + 1/60, logged as
            // 10.00.
            if (Math.Abs(now - music - dt) > 0.01f) Console.WriteLine($"{Time.time,5:F2} s  music jumps from {music:F2} s to {now - dt:F2} s");
            music = now;
        }
    }
}

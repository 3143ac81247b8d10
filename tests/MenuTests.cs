/*
 * Opens the splash, loading, main menu, level-select and GameOver scenes and checks the logo
 * fades, the loading manager's screen and timing, the menu panels, the level buttons, saved
 * badges, data erasure, volume settings and the objects that persist across loads. Methods are
 * called straight on components found in the scene, or by name through reflection. Frames are
 * advanced with Scenes.Run or RunUntil before the active scene name is read. Some tests write
 * prefs before Open, and the prefs file is read back to check what reached disk.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void SplashFadesEachLogoThenLoadsMainMenu()
    {
        Open("SplashScreen");
        SplashScreen splash = Find<SplashScreen>();
        Image first = splash.m_briderioSplashScreen.GetComponent<Image>();
        float started = Time.time;
        // The first logo already reads alpha 0.02 at open; it is near 1 after 49 more frames and
        // in 0.5..0.8 after 25 more, so it fades in, then out.
        Assert.Equal(0.02f, first.color.a, 3);
        Scenes.Run(49);
        Assert.InRange(first.color.a, 0.99f, 1.01f);
        Scenes.Run(25);
        Assert.InRange(first.color.a, 0.5f, 0.8f);
        Scenes.RunUntil(() => splash.m_DordaRelSplashScreen.activeSelf);
        Assert.False(splash.m_briderioSplashScreen.activeSelf);
        Assert.Equal(0f, splash.m_DordaRelSplashScreen.GetComponent<Image>().color.a);
        // One logo's fade in and out spans about 2 s before the next one shows at alpha 0.
        Assert.InRange(Time.time - started, 1.99f, 2.05f);
        Scenes.RunUntil(() => splash.m_SpaceEscapeSplashScreen.activeSelf);
        Scenes.RunUntil(() => splash.m_LoadingScreen.activeSelf);
        Assert.False(splash.m_SpaceEscapeSplashScreen.activeSelf);
        Scenes.Run(10);
        Transform screen = splash.m_LoadingScreen.transform;
        Image background = screen.GetChild(0).GetComponent<Image>();
        // Ten frames into the loading screen, its background, second image and text all sit at
        // alpha 0.2, fading in together.
        Assert.Equal(0.2f, background.color.a, 3);
        Assert.Equal(0.2f, screen.GetChild(1).GetComponent<Image>().color.a, 3);
        Assert.Equal(0.2f, screen.GetChild(2).GetComponent<Text>().color.a, 3);
        Assert.Equal("SplashScreen", Scene);
        Scenes.RunUntil(() => Scene == "MainMenu");
        // The splash scene holds until the main menu loads, by which time the loading background
        // is fully opaque.
        Assert.True(background.color.a >= 1f);
    }

    [Fact]
    public void LoadingSceneLoadsMainMenuWithoutItsScreen()
    {
        Open("LoadingScene");
        LoadManager load = Find<LoadManager>();
        Assert.False(load.LoadingScreen.activeSelf);
        Scenes.RunUntil(() => Scene == "MainMenu", 5);
        Assert.Equal("MainMenu", Scene);
        Scenes.Run(2);
        Assert.True(load);
        // After the main menu loads, the LoadManager still exists and its screen is still hidden.
        Assert.False(load.LoadingScreen.activeSelf);
    }

    [Fact]
    public void LoadManagerShowsItsScreenUntilWaitForTimeAfterTheLoad()
    {
        Open("LoadingScene");
        Scenes.RunUntil(() => Scene == "MainMenu");
        LoadManager load = Find<LoadManager>();
        // The third argument is the wait after the scene is in before the screen hides, as the 3 s
        // timing below bears out.
        load.LoadScene("Credits", false, 1f);
        Assert.True(load.LoadingScreen.activeSelf);
        Scenes.RunUntil(() => Scene == "Credits", 5);
        Assert.Equal("Credits", Scene);
        float loaded = Time.time;
        // A second load stops the first one's coroutines, so its hide does not come at 1 s.
        load.LoadScene("GameOver", false, 3f);
        Scenes.RunUntil(() => !load.LoadingScreen.activeSelf, 500);
        Assert.Equal("GameOver", Scene);
        // Timed from the Credits arrival, so the window covers the GameOver load plus the 3 s
        // wait.
        Assert.InRange(Time.time - loaded, 2.9f, 3.2f);
        load.LoadScene("MainMenu", true);
        Assert.True(load.LoadingScreen.activeSelf);
        // With no wait, the screen still stays until the scene is in.
        Scenes.RunUntil(() => !load.LoadingScreen.activeSelf, 10);
        Assert.False(load.LoadingScreen.activeSelf);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuPanelsSwitchAndQuit()
    {
        Open("MainMenu");
        MainMenu menu = Find<MainMenu>();
        AudioSource click = Named("ButtonPress").GetComponent<AudioSource>();
        Assert.True(menu.m_mainMenu.activeSelf);
        Assert.False(menu.m_settings.activeSelf || menu.m_credits.activeSelf || menu.m_levelSelect.activeSelf || menu.m_loading.activeSelf);
        // Each opener must show its panel, hide the main menu and play the click, and Menu must
        // undo both; the click is stopped first so isPlaying proves this call started it.
        foreach ((System.Action open, GameObject panel) in new (System.Action, GameObject)[] { (menu.Settings, menu.m_settings), (menu.Credits, menu.m_credits), (menu.LevelSelect, menu.m_levelSelect) })
        {
            click.Stop();
            open();
            Assert.True(panel.activeSelf);
            Assert.False(menu.m_mainMenu.activeSelf);
            Assert.True(click.isPlaying);
            menu.Menu();
            Assert.True(menu.m_mainMenu.activeSelf);
            Assert.False(panel.activeSelf);
        }
        menu.QuitGame();
        // In these stubs Application.Quit is what clears EngineLoop.Running.
        Assert.False(EngineLoop.Running);
    }

    [Fact]
    public void NewGameShowsLoadingAndLoadsLevelOne()
    {
        Open("MainMenu");
        MainMenu menu = Find<MainMenu>();
        menu.NewGame();
        Assert.False(menu.m_mainMenu.activeSelf || menu.m_levelSelect.activeSelf);
        // The loading panel shows at once; the level itself arrives on the next frame.
        Assert.True(menu.m_loading.activeSelf);
        Scenes.Run(1);
        Assert.Equal("Lv1_Alpha", Scene);
    }

    [Fact]
    public void LevelSelectBadgesFollowTheSavedFlags()
    {
        Save("lvl1_Complete", "True");
        Save("lvl1_ChicksCollected", "True");
        Save("lvl1_NoDeaths", "True");
        Save("lvl2_Complete", "False");
        // Only the exact string True counts: level 2's False and level 3's lower-case true show
        // nothing.
        Save("lvl3_ChicksCollected", "true");
        Save("lvl4_NoDeaths", "True");
        Open("LevelSelect");
        LevelSelect select = Find<LevelSelect>();
        Assert.True(select.m_levelSelect.activeSelf);
        Assert.False(select.m_loading.activeSelf);
        string shown = string.Join(" ", EngineLoop.Objects.Where(g => g.name.Contains("Badge") && g.activeSelf).Select(g => g.name));
        Assert.Equal("Lv1Badge0 Lv1Badge1 Lv1Badge2 Lv4Badge2", shown);
    }

    [Fact]
    public void LevelButtonsLoadTheirLevels()
    {
        for (int level = 1; level <= 4; level++)
        {
            Open("MainMenu");
            MainMenu menu = Find<MainMenu>();
            menu.LevelSelect();
            // LevelN is called by reflection on the level select script the main menu holds; each
            // hides both panels and shows loading.
            typeof(LevelSelect).GetMethod("Level" + level).Invoke(menu.m_levelSelectScript, null);
            Assert.False(menu.m_levelSelect.activeSelf || menu.m_mainMenu.activeSelf);
            Assert.True(menu.m_loading.activeSelf);
            Scenes.Run(1);
            Assert.Equal("Lv" + level + "_Alpha", Scene);
        }
        // Standing alone, the level select hides its own panel.
        Open("LevelSelect");
        LevelSelect select = Find<LevelSelect>();
        select.Level3();
        Assert.False(select.m_levelSelect.activeSelf);
        Assert.True(select.m_loading.activeSelf);
        Scenes.Run(1);
        Assert.Equal("Lv3_Alpha", Scene);
        Open("LevelSelect");
        Find<LevelSelect>().BackToMainMenu();
        Scenes.Run(1);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void EraseAllDataKeepsOnlyTheVolumes()
    {
        // SetFloat alone does not write the file, but the Save on the next line writes every value
        // held, MusicVolume included.
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        Save("lvl1_Complete", "True");
        Open("MainMenu");
        MainMenu menu = Find<MainMenu>();
        menu.LevelSelect();
        Scenes.Run(1);
        GameObject badge = menu.m_levelSelectScript.m_level1[0];
        Assert.True(badge.activeSelf);
        menu.EraseAllData();
        Assert.False(badge.activeSelf);
        Assert.Equal("gone", PlayerPrefs.GetString("lvl1_Complete", "gone"));
        Assert.Equal(0.3f, menu.m_volueController.m_musicSlider.value);
        // The music slider keeps the saved 0.3; SFX, never saved, shows 0.75, the value a fresh
        // main menu also shows.
        Assert.Equal(0.75f, menu.m_volueController.m_sfxSlider.value);
        string saved = File.ReadAllText(m_prefs);
        Assert.DoesNotContain("lvl1", saved);
        Assert.Contains("MusicVolume", saved);
    }

    [Fact]
    public void VolumeSlidersSetTheMixerAndLastToTheNextRun()
    {
        Open("MainMenu");
        SetVolume volume = Find<SetVolume>();
        Assert.Equal(0.75f, volume.m_musicSlider.value);
        Assert.True(volume.m_mixer.audioMixer.GetFloat("MusicVolumeControl", out float music));
        // 0.75 gives -2.5, 0.5 gives -6.02 and 0.0001 gives -80, all matching 20 x log10 of the
        // slider value.
        Assert.Equal(-2.5f, music, 1);
        Assert.True(volume.m_mixer.audioMixer.GetFloat("SFXVolumeControl", out float sfx));
        Assert.Equal(-2.5f, sfx, 1);
        volume.m_sfxSlider.value = 0.5f;
        volume.m_mixer.audioMixer.GetFloat("SFXVolumeControl", out sfx);
        Assert.Equal(-6.02f, sfx, 2);
        Open("MainMenu");
        // Reopening the main menu shows the 0.5 set before, so the slider change was kept in
        // prefs.
        Assert.Equal(0.5f, Find<SetVolume>().m_sfxSlider.value);
        Open("Lv1_Alpha");
        volume = Find<SetVolume>();
        Find<LevelUI>().MuteMusic();
        Find<LevelUI>().MuteSFX();
        // Both mute calls act without a frame being run.
        Assert.Equal(0.0001f, volume.m_musicSlider.value);
        volume.m_mixer.audioMixer.GetFloat("MusicVolumeControl", out music);
        volume.m_mixer.audioMixer.GetFloat("SFXVolumeControl", out sfx);
        Assert.Equal(-80f, music, 2);
        Assert.Equal(-80f, sfx, 2);
    }

    [Fact]
    public void OneMusicButtonPressAndLoadingObjectAreKept()
    {
        Open("LoadingScene");
        Scenes.RunUntil(() => Scene == "MainMenu");
        Scenes.Run(1);
        Find<MainMenu>().NewGame();
        Scenes.Run(2);
        Find<LevelUI>().BackToMenuNoSave();
        Scenes.Run(2);
        Assert.Equal("MainMenu", Scene);
        // After LoadingScene, the main menu, a level and the main menu again, exactly one of each
        // kept object may remain.
        Assert.Single(EngineLoop.Objects, g => g.GetComponent<MusicDoNotDestroy>() != null);
        Assert.Single(EngineLoop.Objects, g => g.GetComponent<ButtonPressDoNotDestroy>() != null);
        Assert.Single(EngineLoop.Objects, g => g.GetComponent<LoadingDoNotDestroy>() != null);
    }

    [Fact]
    public void BackToMenuClicksAndLoadsMainMenu()
    {
        Open("GameOver");
        BackToMenu back = Find<BackToMenu>();
        back.BackToMainMenu();
        // The click sound starts at once; the scene changes a frame later.
        Assert.True(back.m_buttonPress.isPlaying);
        Scenes.Run(1);
        Assert.Equal("MainMenu", Scene);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void MainMenuPanelsSwitch()
    {
        Open("MainMenu");
        MainMenu menu = Find<MainMenu>();
        Assert.True(menu.m_mainMenu.activeSelf);
        Assert.False(menu.m_settings.activeSelf || menu.m_credits.activeSelf || menu.m_levelSelect.activeSelf || menu.m_loading.activeSelf);
        menu.Settings();
        Assert.True(menu.m_settings.activeSelf);
        Assert.False(menu.m_mainMenu.activeSelf);
        Assert.True(Named("ButtonPress").GetComponent<AudioSource>().isPlaying);
        menu.Menu();
        Assert.True(menu.m_mainMenu.activeSelf);
        Assert.False(menu.m_settings.activeSelf);
    }
}

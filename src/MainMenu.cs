/*
 * Switches the main menu between its panels and starts play. Awake hides every panel but the main
 * one and finds the click sound by the SFX tag. Each button plays the click sound and swaps which
 * panels are active. NewGame hides the menu, shows the loading object and then calls
 * LevelSelect.Level1, which calls LevelSelected again before loading the first level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject m_mainMenu;
    public GameObject m_settings;
    public GameObject m_credits;
    public GameObject m_levelSelect;
    public GameObject m_loading;
    public LevelSelect m_levelSelectScript;
    public SetVolume m_volueController;
    private AudioSource m_buttonPress;
    void Awake()
    {
        m_settings.SetActive(false);
        m_credits.SetActive(false);
        m_levelSelect.SetActive(false);
        m_loading.SetActive(false);

        //maintains sounds that go through the mixer calles Audio.
        m_buttonPress = GameObject.FindGameObjectWithTag("SFX").GetComponent<AudioSource>();

    }

    public void NewGame()
    {

        m_buttonPress.Play();
        LevelSelected();
        m_levelSelectScript.Level1();
    }

    public void LevelSelect()
    {
        m_buttonPress.Play();
        m_mainMenu.SetActive(false);
        m_levelSelect.SetActive(true);
    }

    public void Credits()
    {
        m_buttonPress.Play();
        m_mainMenu.SetActive(false);
        m_credits.SetActive(true);
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    public void Settings()
    {
        m_buttonPress.Play();
        m_mainMenu.SetActive(false);
        m_settings.SetActive(true);
    }

    public void EraseAllData()
    {
        m_buttonPress.Play();

        // The volumes are read before DeleteAll and written back afterwards, so erasing progress
        // keeps them; 0.75 is used when no volume was saved.
        float m_savedMusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.75f);
        float m_savedSFXVolume = PlayerPrefs.GetFloat("SFXVolume", 0.75f);

        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetFloat("MusicVolume", m_savedMusicVolume);
        PlayerPrefs.SetFloat("SFXVolume", m_savedSFXVolume);

        // Moves the sliders to match the kept volumes.
        m_volueController.m_musicSlider.value = m_savedMusicVolume;
        m_volueController.m_sfxSlider.value = m_savedSFXVolume;

        // With the level keys gone, this hides every badge.
        m_levelSelectScript.GetLevelsValues();
        PlayerPrefs.Save();
    }

    public void Menu()
    {
        m_buttonPress.Play();
        m_mainMenu.SetActive(true);
        m_settings.SetActive(false);
        m_credits.SetActive(false);
        m_levelSelect.SetActive(false);
    }

    /// <summary>
    /// LevelSelect's level buttons also call this when this menu is assigned to them.
    /// </summary>
    public void LevelSelected()
    {
        m_levelSelect.SetActive(false);
        m_mainMenu.SetActive(false);
        m_loading.SetActive(true);
    }
}

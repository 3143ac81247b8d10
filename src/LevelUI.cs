/*
 * Runs the in-level HUD, the pause screen and the level-end screen. Awake looks up UI objects by
 * name and tag and hides the overlays, and other scripts report chick totals, pickups and deaths
 * through the public counters. Each Update writes the chick count and applies the pause state
 * through Time.timeScale. Once the chicken reports m_exitReached, Update freezes time and shows
 * the earned badges. The leaving buttons reset timeScale and call CheckLevelCompleteValues, which
 * saves the flags LevelSelect reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUI : MonoBehaviour
{
    /// <summary>
    /// Set only when the exit is reached. While it is empty, ChangeLevels loads nothing and
    /// CheckLevelCompleteValues only saves.
    /// </summary>
    private string m_currentLevel = "";
    private int m_numChicksCollected;
    private int m_numChicksInLevel;
    private int m_deaths;
    private Text m_collectedChickUI;
    private GameObject m_controls;
    private GameObject m_levelComplete;
    private GameObject m_paused;
    private GameObject m_loading;
    private ChickenController m_chicken;
    private bool m_allChicksCollected;
    private bool m_noDeaths;
    private GameObject m_levelCompleted;
    private GameObject m_allChicks;
    private GameObject m_flawless;

    public AudioSource m_buttonPress;
    public GameObject m_musicVolume;
    public GameObject m_sfxVolume;

    private SetVolume m_volumeController;

    bool m_isPaused;
    void Awake()
    {
        //under UI element is text because its count of chicks colelcted is inder GUI->finish.
        m_loading = GameObject.Find("Loading");
        // The Text on the object tagged Finish shows the collected count.
        m_collectedChickUI = GameObject.FindGameObjectWithTag("Finish").GetComponent<Text>();
        m_controls = GameObject.Find("LevelUI");
        m_levelComplete = GameObject.Find("LevelEndUI");
        m_paused = GameObject.Find("Pause");
        m_chicken = GameObject.FindGameObjectWithTag("Player").GetComponent<ChickenController>();
        // Replaces any inspector value with the AudioSource on the object named ButtonPress.
        m_buttonPress = GameObject.Find("ButtonPress").GetComponent<AudioSource>();
        m_volumeController = GameObject.Find("VolumeControls").GetComponent<SetVolume>();

        // Tag lookups only find active objects, so these badges must start active; they are hidden
        // right after, below.
        m_levelCompleted = GameObject.FindGameObjectWithTag("Respawn");
        m_allChicks = GameObject.FindGameObjectWithTag("Grabbable");
        m_flawless = GameObject.FindGameObjectWithTag("Block");

        m_levelCompleted.SetActive(false);
        m_allChicks.SetActive(false);
        m_flawless.SetActive(false);
        m_paused.SetActive(false);
        m_levelComplete.SetActive(false);
        m_loading.SetActive(false);
    }

    void Update()
    {
        // For example, 3 chicks collected shows x3.
        m_collectedChickUI.text = "x" + m_numChicksCollected;

        // The pause state is reapplied every frame, so PauseGame and ResumeGame only flip the
        // flag.
        if(m_isPaused)
        {
            Time.timeScale = 0;
            m_paused.SetActive(true);
            m_controls.SetActive(false);
        }
        else
        {
            Time.timeScale = 1;
            m_paused.SetActive(false);
            m_controls.SetActive(true);
        }

        // This runs after the pause branch, so at the exit timeScale ends at 0 even though the
        // unpaused branch just set it to 1.
        if(m_chicken.m_exitReached)
        {
            Time.timeScale = 0;
            m_controls.SetActive(false);
            m_levelComplete.SetActive(true);

            m_currentLevel = SceneManager.GetActiveScene().name;
            // Takes the third character of the scene name, for example '1' from Lv1_Alpha; it is
            // used only for the log line.
            char level = m_currentLevel[2];

            Debug.Log("lvl" + level.ToString() + "_ChicksCollected");

            // For example, collecting 5 of 5 earns the badge. If SetChicksInLevel was never
            // called, the total is 0, so collecting none also matches.
            if(m_numChicksCollected == m_numChicksInLevel)
            {
                // Both flags are only ever set to true here, so once earned they hold for the rest
                // of this scene.
                m_allChicksCollected = true;
            }

            if(m_deaths == 0)
            {
                m_noDeaths = true;
            }

            m_levelCompleted.SetActive(true);
            if(m_allChicksCollected)
            {
                m_allChicks.SetActive(true);
            }
            if(m_noDeaths)
            {
                m_flawless.SetActive(true);
            }
        }
    }

    public void MuteMusic()
    {
        m_volumeController.m_musicSlider.value = 0;
    }

    public void MuteSFX()
    {
        m_volumeController.m_sfxSlider.value = 0;
    }

    public void PauseGame()
    {
        m_isPaused = true;
        m_buttonPress.Play();
    }

    public void ResumeGame()
    {
        m_isPaused = false;
        m_buttonPress.Play();
    }

    /// <summary>
    /// This total is compared with the collected count when the exit is reached.
    /// </summary>
    public void SetChicksInLevel(int numChicks)
    {
        m_numChicksInLevel = numChicks;
        Debug.Log(m_numChicksInLevel);
    }

    public void AddNumChicksCollected()
    {
        m_numChicksCollected++;
    }

    public void AddChickenDeaths()
    {
        m_deaths++;
    }

    public void LevelSelect()
    {

        // timeScale is global and survives scene loads, so it is restored before leaving a level
        // that may be paused or finished.
        Time.timeScale = 1;
        m_buttonPress.Play();
        m_loading.SetActive(true);
        CheckLevelCompleteValues();
        SceneManager.LoadScene("LevelSelect");
    }

    /// <summary>
    /// Leaves without calling CheckLevelCompleteValues, so nothing about this run is saved.
    /// </summary>
    public void BackToMenuNoSave()
    {
        Time.timeScale = 1;
        m_loading.SetActive(true);
        m_buttonPress.Play();
        SceneManager.LoadScene("MainMenu");
    }

    public void BackToMenu()
    {
        Time.timeScale = 1;
        m_buttonPress.Play();
        m_loading.SetActive(true);
        CheckLevelCompleteValues();
        SceneManager.LoadScene("MainMenu");
    }

    public void Credits()
    {
        Time.timeScale = 1;
        m_buttonPress.Play();
        m_loading.SetActive(true);
        CheckLevelCompleteValues();
        SceneManager.LoadScene("Credits");
    }

    public void ChangeLevels()
    {
        m_buttonPress.Play();
        m_loading.SetActive(true);
        CheckLevelCompleteValues();

        // Lv1 to Lv4 advance in order, and Lv4 returns to MainMenu; any other name loads nothing.
        if (m_currentLevel == "Lv1_Alpha")
        {
            SceneManager.LoadScene("Lv2_Alpha");
        }
        else if (m_currentLevel == "Lv2_Alpha")
        {
            SceneManager.LoadScene("Lv3_Alpha");
        }
        else if (m_currentLevel == "Lv3_Alpha")
        {
            SceneManager.LoadScene("Lv4_Alpha");
        }
        else if (m_currentLevel == "Lv4_Alpha")
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    /// <summary>
    /// Completion is always written as True. The other two flags are written only while their
    /// stored value is False or missing, so an earned badge is not lost on a later, worse run.
    /// bool.ToString gives True or False, the same strings LevelSelect compares.
    /// </summary>
    void CheckLevelCompleteValues()
    {
        //-if complete == false set complete =true
        //-Has the player already completed the level collecting all chicks? 
        //    if not then set complete all chicks based on var .
        //-Has the player played this level without dying once? 
        //   if not then set true.
        if (m_currentLevel == "Lv1_Alpha")
        {
            PlayerPrefs.SetString("lvl1_Complete", "True");

            if (PlayerPrefs.GetString("lvl1_ChicksCollected", "False") == "False")
            {
                PlayerPrefs.SetString("lvl1_ChicksCollected", m_allChicksCollected.ToString());
            }

            if (PlayerPrefs.GetString("lvl1_NoDeaths", "False") == "False")
            {
                PlayerPrefs.SetString("lvl1_NoDeaths", m_noDeaths.ToString());
            }
        }
        else if (m_currentLevel == "Lv2_Alpha")
        {
            PlayerPrefs.SetString("lvl2_Complete", "True");

            if (PlayerPrefs.GetString("lvl2_ChicksCollected", "False") == "False")
            {
                PlayerPrefs.SetString("lvl2_ChicksCollected", m_allChicksCollected.ToString());
            }

            if (PlayerPrefs.GetString("lvl2_NoDeaths", "False") == "False")
            {
                PlayerPrefs.SetString("lvl2_NoDeaths", m_noDeaths.ToString());
            }
        }
        else if (m_currentLevel == "Lv3_Alpha")
        {
            PlayerPrefs.SetString("lvl3_Complete", "True");
            Debug.Log(PlayerPrefs.GetString("lvl3_ChicksCollected", "False"));
            if (PlayerPrefs.GetString("lvl3_ChicksCollected", "False") == "False")
            {
                PlayerPrefs.SetString("lvl3_ChicksCollected", m_allChicksCollected.ToString());
            }

            if (PlayerPrefs.GetString("lvl3_NoDeaths", "False") == "False")
            {
                PlayerPrefs.SetString("lvl3_NoDeaths", m_noDeaths.ToString());
            }
        }
        else if (m_currentLevel == "Lv4_Alpha")
        {
            PlayerPrefs.SetString("lvl4_Complete", "True");

            if (PlayerPrefs.GetString("lvl4_ChicksCollected", "False") == "False")
            {
                PlayerPrefs.SetString("lvl4_ChicksCollected", m_allChicksCollected.ToString());
            }

            if (PlayerPrefs.GetString("lvl4_NoDeaths", "False") == "False")
            {
                PlayerPrefs.SetString("lvl4_NoDeaths", m_noDeaths.ToString());
            }
        }
        // Flushes the written keys to disk before the scene changes.
        PlayerPrefs.Save();
    }
}

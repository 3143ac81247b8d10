/*
 * Shows per-level badge objects from saved PlayerPrefs flags and loads the chosen level. Each
 * level array holds three badges: index 0 for completion, 1 for all chicks collected and 2 for no
 * deaths. The keys hold the strings True or False, which LevelUI writes. When m_mainMenu is
 * assigned, the level buttons ask MainMenu to hide its panels; otherwise they hide this panel and
 * show the loading object themselves. Either way, the level scene loads afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Each array needs at least three entries, since a True flag indexes entries 0 to 2 directly.
    /// </summary>
    public GameObject[] m_level1;
    public GameObject[] m_level2;
    public GameObject[] m_level3;
    public GameObject[] m_level4;
    public GameObject m_loading;
    public GameObject m_levelSelect;
    public MainMenu m_mainMenu;
    // Start is called before the first frame update
    void Start()
    {
        GetLevelsValues();
        // Writes any pending preference changes to disk.
        PlayerPrefs.Save();
        // Shows the panel only when one is assigned.
        if(m_levelSelect)
        {
            m_levelSelect.SetActive(true);
        }
        if (m_levelSelect)
        {
            m_loading.SetActive(false);
        }
    }

    /// <summary>
    /// Every badge is hidden first, so a flag that is now absent, such as after
    /// MainMenu.EraseAllData, turns its badge off.
    /// </summary>
    public void GetLevelsValues()
    {
        //level 1

        foreach (GameObject obj in m_level1)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in m_level2)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in m_level3)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in m_level4)
        {
            obj.SetActive(false);
        }
        // A missing key reads as False, so its badge stays hidden.
        if (PlayerPrefs.GetString("lvl1_Complete", "False") == "True")
        {
            m_level1[0].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl1_ChicksCollected", "False") == "True")
        {
            m_level1[1].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl1_NoDeaths", "False") == "True")
        {
            m_level1[2].SetActive(true);
        }

        //level 2
        if (PlayerPrefs.GetString("lvl2_Complete", "False") == "True")
        {
            m_level2[0].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl2_ChicksCollected", "False") == "True")
        {
            m_level2[1].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl2_NoDeaths", "False") == "True")
        {
            m_level2[2].SetActive(true);
        }

        //level 3
        if (PlayerPrefs.GetString("lvl3_Complete", "False") == "True")
        {
            m_level3[0].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl3_ChicksCollected", "False") == "True")
        {
            m_level3[1].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl3_NoDeaths", "False") == "True")
        {
            m_level3[2].SetActive(true);
        }

        //level4
        if (PlayerPrefs.GetString("lvl4_Complete", "False") == "True")
        {
            m_level4[0].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl4_ChicksCollected", "False") == "True")
        {
            m_level4[1].SetActive(true);
        }
        if (PlayerPrefs.GetString("lvl4_NoDeaths", "False") == "True")
        {
            m_level4[2].SetActive(true);
        }
    }

    /// <summary>
    /// Shows the loading object before switching to MainMenu.
    /// </summary>
    public void BackToMainMenu()
    {
        m_levelSelect.SetActive(false);
        m_loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
    public void Level1()
    {
        // Assigned when this script sits in the main menu; there, MainMenu.LevelSelected hides
        // both menu panels and shows the loading object.
        if ( m_mainMenu)
        {
            m_mainMenu.LevelSelected();
        }
        else
        {
            m_levelSelect.SetActive(false);
            m_loading.SetActive(true);
        }
        // Level2 to Level4 follow the same steps for Lv2_Alpha to Lv4_Alpha.
        SceneManager.LoadScene("Lv1_Alpha");
    }
    public void Level2()
    {
        if (m_mainMenu)
        {
            m_mainMenu.LevelSelected();
        }
        else
        {
            m_levelSelect.SetActive(false);
            m_loading.SetActive(true);
        }
        SceneManager.LoadScene("Lv2_Alpha");
    }
    public void Level3()
    {
        if (m_mainMenu)
        {
            m_mainMenu.LevelSelected();
        }
        else
        {
            m_levelSelect.SetActive(false);
            m_loading.SetActive(true);
        } SceneManager.LoadScene("Lv3_Alpha");
    }
    public void Level4()
    {
        if (m_mainMenu)
        {
            m_mainMenu.LevelSelected();
        }
        else
        {
            m_levelSelect.SetActive(false);
            m_loading.SetActive(true);
        } SceneManager.LoadScene("Lv4_Alpha");
    }
}

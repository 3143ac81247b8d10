/*
 * Switches between the game's screens by toggling a fixed set of UI panels and the Player and
 * environment objects, and records each switch in gameManager's shared state. A static instance is
 * set in Awake so other code can reach the first UIManager created. Each enable method turns every
 * managed object off except its own, so only one screen is active after any call.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public static UIManager _instance;
    public GameObject MainScreenUI;
    public GameObject gameplayUI;
    public GameObject HelpUI;
    public GameObject gameOverUI;
    public GameObject LevelSelectUI;
    public GameObject Environement;
    public GameObject Player;
    public GameObject MainScreenUICurrentLevelText;

    /// <summary>
    /// Only the first instance to wake is stored; later ones still run but are not reachable
    /// through _instance.
    /// </summary>
    public void Awake()
    {
        if(_instance == null)
            _instance = this;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void enableMainScreenUI()
    {
        MainScreenUI.SetActive(true);
        gameplayUI.SetActive(false);
        gameOverUI.SetActive(false);
        Environement.SetActive(false);
        Player.SetActive(false);
        HelpUI.SetActive(false);
        LevelSelectUI.SetActive(false);
        // Shows the active scene's name; a scene named Level1 gives "Current Level : Level1".
        MainScreenUICurrentLevelText.GetComponent<TextMeshProUGUI>().text = "Current Level : " + SceneManager.GetActiveScene().name;
        gameManager._instance.CurrentGameState = gameManager.CurrentGameStateEnum.MainScreenState;
    }

    /// <summary>
    /// Gameplay is the only screen that activates Player and Environement.
    /// </summary>
    public void enableGameplayUI()
    {
        MainScreenUI.SetActive(false);
        gameplayUI.SetActive(true);
        gameOverUI.SetActive(false);
        Player.SetActive(true);
        Environement.SetActive(true);
        HelpUI.SetActive(false);
        LevelSelectUI.SetActive(false);
        gameManager._instance.CurrentGameState = gameManager.CurrentGameStateEnum.GameplayState;
    }
    public void enableHelpUI()
    {
        MainScreenUI.SetActive(false);
        gameplayUI.SetActive(false);
        gameOverUI.SetActive(false);
        Player.SetActive(false);
        Environement.SetActive(false);
        HelpUI.SetActive(true);
        LevelSelectUI.SetActive(false);
        gameManager._instance.CurrentGameState = gameManager.CurrentGameStateEnum.HelpState;
    }
    public void enableGameOverUI()
    {
        MainScreenUI.SetActive(false);
        gameplayUI.SetActive(false);
        gameOverUI.SetActive(true);
        Player.SetActive(false);
        HelpUI.SetActive(false);
        Environement.SetActive(false);
        LevelSelectUI.SetActive(false);
        gameManager._instance.CurrentGameState = gameManager.CurrentGameStateEnum.GameOverState;
    }
    public void enableLevelSelectUI()
    {
        MainScreenUI.SetActive(false);
        gameplayUI.SetActive(false);
        gameOverUI.SetActive(false);
        Player.SetActive(false);
        HelpUI.SetActive(false);
        Environement.SetActive(false);
        LevelSelectUI.SetActive(true);
        gameManager._instance.CurrentGameState = gameManager.CurrentGameStateEnum.LevelSelectState;
    }

    /// <summary>
    /// Changes only the game state; unlike enableGameplayUI it toggles no panels or objects.
    /// </summary>
    public void BeginNewGame()
    {
        gameManager._instance.CurrentGameState = gameManager.CurrentGameStateEnum.GameplayState;
        

    }
};

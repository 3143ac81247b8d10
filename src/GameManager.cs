/*
 * Stores the first gameManager in a static field and drives the UIManager component on the
 * assigned UIManager object: the main screen on Start, the gameplay UI on a new game and the game
 * over UI on endGame. Reloading loads the active scene again by name, which rebuilds all scene
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameManager : MonoBehaviour
{
    public enum CurrentGameStateEnum
    {
        MainScreenState,
        GameplayState,
        GameOverState,
        HelpState,
        LevelSelectState
    }
    public GameObject UIManager;
    public GameObject Player;
    public static gameManager _instance;
    private Vector3 initialPlayerPositions;
    public CurrentGameStateEnum CurrentGameState;

    public void Awake()
    {
        // A later instance leaves the stored one in place and is not destroyed.
        if (_instance == null)
        {
            _instance = this;
        }
        // Player must be assigned before Awake runs, because its starting position is recorded
        // here.
        initialPlayerPositions = Player.GetComponent<Transform>().position;
    }
    // Start is called before the first frame update
    void Start()
    {
        UIManager.GetComponent<UIManager>().enableMainScreenUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void beginNewGame()
    {
        UIManager.GetComponent<UIManager>().enableGameplayUI();
        UIManager.GetComponent<UIManager>().BeginNewGame();
    }

    public void exitGame()
    {
        Application.Quit();
    }

    public void reloadGame()
    {
        resetEverything();
    }

    public void endGame()
    {
        UIManager.GetComponent<UIManager>().enableGameOverUI();
    }

    public void LoadScene(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
    }

    public void resetEverything()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}

/*
 * Plays three splash images in a fixed order and then a loading screen, fading each one in and out
 * by changing the alpha of its colour, and finally loads the MainMenu scene. Start shows the first
 * splash at zero alpha and caches the loading screen's children. Each Update either counts the
 * shared timer down while fading the current screen, or, once the timer reaches zero, moves to the
 * next screen and resets the timer. The enum and m_currentSplashScreen must change together,
 * because the fade and the scene load branch on both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class SplashScreen : MonoBehaviour
{
    // Start is called before the first frame update;

    public GameObject m_briderioSplashScreen;
    public GameObject m_DordaRelSplashScreen;
    public GameObject m_SpaceEscapeSplashScreen;
    public GameObject m_LoadingScreen;
    /// <summary>
    /// Screen that Update fades; after the last splash it points at m_LoadingScreen, whose own
    /// Image is never faded, only its children.
    /// </summary>
    private GameObject m_currentSplashScreen;

    /// <summary>
    /// Sets the fade direction: false fades in, true fades out. Reset to false on each screen
    /// change so every new screen starts by fading in.
    /// </summary>
    private bool m_atPeakAlpha;
    
    void Start()
    {
        Application.targetFrameRate = 120;
        m_briderioSplashScreen.SetActive(true);
        m_DordaRelSplashScreen.SetActive(false);
        m_SpaceEscapeSplashScreen.SetActive(false);
        m_LoadingScreen.SetActive(false);

        m_currentSplashScreen = m_briderioSplashScreen;
        m_currenSplashScreenEnum = SplashScreens.BRIDERIO_SPLASH_SCREEN;
        m_timeBetweenScreens = m_timeToSwitchSplashScreens;

        //Sets scene alpha values
        Color c = Color.white;
        // Starts the first splash fully transparent; the colour is read, changed and written back
        // because Color is a struct.
        if(m_currentSplashScreen)
        {
            c = m_currentSplashScreen.GetComponent<Image>().color;
            c.a = 0.0f;
            m_currentSplashScreen.GetComponent<Image>().color = c;
        }

        // Depends on child order: the background and title at 0 and 1 need an Image, and the
        // loading text at 2 needs a Text.
        m_background = m_LoadingScreen.transform.GetChild(0).gameObject;
        m_title = m_LoadingScreen.transform.GetChild(1).gameObject;
        m_loadingText = m_LoadingScreen.transform.GetChild(2).gameObject;
    }

    // Update is called once per frame
    
    public float m_timeToSwitchSplashScreens = 2.0f;
    private float m_timeBetweenScreens = 2.0f;
    /// <summary>
    /// INVALID marks the loading-screen stage, after which no further screen change happens.
    /// </summary>
    private enum SplashScreens
    {
        INVALID_SPLASH_SCREEN  = -1,
        BRIDERIO_SPLASH_SCREEN = 0,
        DORDAREL_SPLASH_SCREEN = 1,
        SPACE_ESCAPE_SPLASH_SCREEN = 2

    };
    private SplashScreens m_currenSplashScreenEnum = SplashScreens.INVALID_SPLASH_SCREEN;
    private GameObject m_background;
    private GameObject m_title;
    private GameObject m_loadingText;
    
    void Update()
    {
        Color c = Color.white;
        Color backgroundAlpha = Color.white;
        Color titleAlpha = Color.white;
        Color loadingTextAlpha = Color.white;

        // Reads alpha from the live component each frame, so every increment builds on the last
        // written value; for the loading screen c holds the background colour.
        if(m_currentSplashScreen && m_currentSplashScreen != m_LoadingScreen)
        {
            c = m_currentSplashScreen.GetComponent<Image>().color;
        }
        else if(m_currentSplashScreen == m_LoadingScreen)
        {
            c = m_background.GetComponent<Image>().color;
            titleAlpha =  m_title.GetComponent<Image>().color;
            loadingTextAlpha = m_loadingText.GetComponent<Text>().color; 
        }

        if(m_timeBetweenScreens <= 0.0f)
        {
            // Advances BRIDERIO to DORDAREL to SPACE_ESCAPE to the loading screen, setting each
            // new screen to zero alpha before it fades in.
            switch(m_currenSplashScreenEnum)
            {
                case SplashScreens.INVALID_SPLASH_SCREEN:
                {
                    // Returns before the timer reset, so Update changes no screen once the loading
                    // stage's time runs out; the scene load below comes first whenever the timer
                    // exceeds about one second.
                    return;
                }
                case SplashScreens.BRIDERIO_SPLASH_SCREEN:
                {
                    m_briderioSplashScreen.SetActive(false);
                    m_DordaRelSplashScreen.SetActive(true);
                    m_SpaceEscapeSplashScreen.SetActive(false);
                    m_currentSplashScreen = m_DordaRelSplashScreen;
                    m_currenSplashScreenEnum = SplashScreens.DORDAREL_SPLASH_SCREEN;
                    c = m_currentSplashScreen.GetComponent<Image>().color;
                    c.a = 0.0f;
                    m_currentSplashScreen.GetComponent<Image>().color = c; 
                    m_atPeakAlpha = false;
                    break;
                }
                case SplashScreens.DORDAREL_SPLASH_SCREEN:
                {
                    m_briderioSplashScreen.SetActive(false);
                    m_DordaRelSplashScreen.SetActive(false);
                    m_SpaceEscapeSplashScreen.SetActive(true);
                    m_currentSplashScreen = m_SpaceEscapeSplashScreen;
                    m_currenSplashScreenEnum = SplashScreens.SPACE_ESCAPE_SPLASH_SCREEN;
                    c = m_currentSplashScreen.GetComponent<Image>().color;
                    c.a = 0.0f;
                    m_currentSplashScreen.GetComponent<Image>().color = c; 
                    m_atPeakAlpha = false;
                    break;
                }
                case SplashScreens.SPACE_ESCAPE_SPLASH_SCREEN:
                {
                    m_briderioSplashScreen.SetActive(false);
                    m_DordaRelSplashScreen.SetActive(false);
                    m_SpaceEscapeSplashScreen.SetActive(false);
                    m_LoadingScreen.SetActive(true);
                    m_atPeakAlpha = false;
                    Debug.Log("LoadingScreenActivated");
                    m_currentSplashScreen = m_LoadingScreen;
                    
                    backgroundAlpha = m_background.GetComponent<Image>().color;
                    titleAlpha =  m_title.GetComponent<Image>().color;
                    loadingTextAlpha = m_loadingText.GetComponent<Text>().color; 
                    backgroundAlpha.a = 0.0f;
                    titleAlpha.a = 0.0f;
                    loadingTextAlpha.a = 0.0f;
                    m_background.GetComponent<Image>().color = backgroundAlpha;
                    m_title.GetComponent<Image>().color = titleAlpha;
                    m_loadingText.GetComponent<Text>().color = loadingTextAlpha;

                    // INVALID turns off the splash fade branches, leaving only the loading-screen
                    // branch to raise its three children.
                    m_currenSplashScreenEnum = SplashScreens.INVALID_SPLASH_SCREEN;
                    break;
                }
            };
            m_timeBetweenScreens = m_timeToSwitchSplashScreens;
        }

        else
        {
            m_timeBetweenScreens -= Time.deltaTime;
            if(m_currentSplashScreen)
            {
                if(!m_atPeakAlpha)
                {
                    if(m_currenSplashScreenEnum != SplashScreens.INVALID_SPLASH_SCREEN)
                    {
                        // Fades in at one alpha unit per second, so a splash is fully opaque about
                        // one second after it appears.
                        c.a += Time.deltaTime;  
                        m_currentSplashScreen.GetComponent<Image>().color = c; 
                    }
                    if(m_currentSplashScreen == m_LoadingScreen)
                    {
                        Debug.Log("Color");
                        // Background, title and text rise together and never fade out, because the
                        // fade-out branch requires a valid enum.
                        c.a += Time.deltaTime;  
                        titleAlpha.a += Time.deltaTime;
                        loadingTextAlpha.a += Time.deltaTime;
                        m_background.GetComponent<Image>().color = c;
                        m_title.GetComponent<Image>().color = titleAlpha;
                        m_loadingText.GetComponent<Text>().color = loadingTextAlpha; 
                    }
                }
                else if(m_atPeakAlpha)
                {
                    if(m_currenSplashScreenEnum != SplashScreens.INVALID_SPLASH_SCREEN)
                    {
                        c.a -= Time.deltaTime;  
                        m_currentSplashScreen.GetComponent<Image>().color = c; 
                    }
                } 
                // With the default 2.0: alpha reaches 1 after about one second; once the timer
                // drops below 1.0 the flag flips and the splash fades out over the remaining
                // second.
                if(c.a >= 1.0f && m_timeBetweenScreens < m_timeToSwitchSplashScreens * 0.50f)
                {
                    m_atPeakAlpha = true;
                }
                if(m_currentSplashScreen == m_LoadingScreen && c.a >= 1.0f)
                {
                    // Once the loading background is fully opaque, the MainMenu scene loads.
                    UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
                }
            }
        }
    }
}

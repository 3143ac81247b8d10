/*
 * Loads scenes asynchronously behind a loading screen. LoadScene cancels any load chain still
 * running on this component and shows the screen unless the active scene is LoadingScene. It then
 * starts waitForProgram, which starts LoadAsyncScene, which hands off to loaded once the scene is
 * ready. loaded activates the scene, waits waitForTime seconds, or none when HideLoadingTime is
 * set, and then hides the screen. Start uses this to open MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    public static LoadManager _intstance;
    public GameObject LoadingScreen;
    void Awake()
    {
        // The first instance is stored; later ones leave it unchanged.
        if(!_intstance)
        {
            _intstance = this;
        }
    }
    private void Start()
    {
        LoadScene("MainMenu", true);
    }


    public void LoadScene(string LevelName, bool HideLoadingTime = false, float waitForTime = 1f)
    {
        StopAllCoroutines();
        if (SceneManager.GetActiveScene().name != "LoadingScene")
        {
            LoadingScreen.SetActive(true);
        }

        StartCoroutine(waitForProgram(LevelName, HideLoadingTime, waitForTime));
    }

    IEnumerator waitForProgram(string LevelName, bool HideLoadingTime, float waitForTime = 1f)
    {
        
        StartCoroutine(LoadAsyncScene(LevelName, HideLoadingTime, waitForTime));

        yield return null;
    }
    IEnumerator LoadAsyncScene(string LevelName, bool HideLoadingTime, float waitForTime)
    {
        //load scene async.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(LevelName);

        // Wait until the asynchronous scene fully loads
        asyncLoad.allowSceneActivation = false;
        // Progress stops at 0.9 while activation is held back.
        while (asyncLoad.progress < .9f)
            yield return null;

        StartCoroutine(loaded(asyncLoad, HideLoadingTime,waitForTime));
    }

    IEnumerator loaded(AsyncOperation sync, bool HideLoadingTime, float waitForTime)
    {
        sync.allowSceneActivation = true;
        // With the defaults, the screen stays up 1 s after activation; Start passes true, so the
        // screen hides straight away.
        yield return new WaitForSeconds(HideLoadingTime? 0f : waitForTime);
        LoadingScreen.SetActive(false);

        yield return null;
        StopAllCoroutines();
    }
}

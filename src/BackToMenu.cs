/*
 * Button handler that plays the click sound, then loads the scene named MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackToMenu : MonoBehaviour
{
    public AudioSource m_buttonPress;

    public void BackToMainMenu()
    {
        m_buttonPress.Play();
        SceneManager.LoadScene("MainMenu");
    }
}

/*
 * Drives two exposed mixer parameters from sliders and saves the slider values in PlayerPrefs.
 * Start restores the saved values, defaulting to 0.75, and applies them; the Set methods apply and
 * save the values after a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetVolume : MonoBehaviour
{
    public UnityEngine.Audio.AudioMixerGroup m_mixer;
    public UnityEngine.Audio.AudioMixerGroup m_sfx;
    public Slider m_musicSlider;
    public Slider m_sfxSlider;
    private bool m_set;

    private void Start()
    {
        // Slider values convert to decibels as 20 times log10, so 0.75 gives about -2.5 dB and 1
        // gives 0 dB.
        m_musicSlider.value = PlayerPrefs.GetFloat("MusicVolume", 0.75f);
        //argh. convert using log10. 20f is the max apparently
        m_mixer.audioMixer.SetFloat("MusicVolumeControl", Mathf.Log10(m_musicSlider.value) * 20);

        // Caps the SFX slider so its mixer level tops out at 0 dB.
        m_sfxSlider.maxValue = 1f;

        m_sfxSlider.value = PlayerPrefs.GetFloat("SFXVolume", 0.75f);
        m_mixer.audioMixer.SetFloat("SFXVolumeControl", Mathf.Log10(m_sfxSlider.value) * 20);
    }
    public void SetLevelMusic()
    {
        //argh. convert using log10. 20f is the max apparently
        m_mixer.audioMixer.SetFloat("MusicVolumeControl", Mathf.Log10(m_musicSlider.value) * 20);
        PlayerPrefs.SetFloat("MusicVolume", m_musicSlider.value);
        PlayerPrefs.Save();
    }
    public void SetLevelSFX()
    {
        m_mixer.audioMixer.SetFloat("SFXVolumeControl", Mathf.Log10(m_sfxSlider.value) * 20);
        PlayerPrefs.SetFloat("SFXVolume", m_sfxSlider.value);
        PlayerPrefs.Save();
    }
}

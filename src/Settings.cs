/*
 * Loads and saves the haptic and sound toggles through PlayerPrefs, and mutes sound by setting the
 * mixer's Volume parameter.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Settings : Singleton<Settings> {
    [SerializeField] AudioMixer mainMixer;
    [SerializeField] Toggle hapticToggle;
    [SerializeField] Toggle soundsToggle;

    bool haptic;
    public bool Haptic {
        get { return haptic; }
    }

    void Start () {
        var myHaptic = PlayerPrefs.GetInt("haptic", 1);

        haptic = myHaptic == 1 ? true : false;
        hapticToggle.isOn = myHaptic == 1 ? true : false;

        // The saved sound value is the mixer level itself: 0 means on, -80 means muted, and
        // missing prefs default to on.
        mainMixer.SetFloat("Volume", PlayerPrefs.GetFloat("sounds", 0));
        soundsToggle.isOn = PlayerPrefs.GetFloat("sounds", 0) == 0 ? true : false;
    }

    public void HandleHaptics () {
        // Haptic mirrors the toggle for other code that reads Settings.Haptic.
        haptic = hapticToggle.isOn;
        PlayerPrefs.SetInt("haptic", hapticToggle.isOn ? 1 : 0);
    }

    public void HandleSounds () {
        mainMixer.SetFloat("Volume", soundsToggle.isOn ? 0 : -80);
        PlayerPrefs.SetFloat("sounds", soundsToggle.isOn ? 0 : -80);
    }
}

/*
 * Toggles game sound: the IsOn setter swaps the on/off icons, mutes or restores the mixer and
 * saves the choice to PlayerPrefs, and Start restores the saved value.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Settings : MonoBehaviour
{
    [SerializeField] GameObject on, off;
    [SerializeField] AudioMixer mainMixer;

    private bool isOn = true;
    public bool IsOn
    {
        get
        {
            return isOn;
        }
        set
        {
            isOn = value;
            ChangeSettings();
        }
    }

    void Start()
    {
        IsOn = PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    void ChangeSettings()
    {
        on.SetActive(isOn);
        off.SetActive(!isOn);

        // Volume is an exposed mixer parameter; -80 dB is the mixer's lowest level.
        mainMixer.SetFloat("Volume", isOn ? 0 : -80);
        PlayerPrefs.SetInt("Sound", isOn ? 1 : 0);
    }

    public void HandleInput()
    {
        IsOn = !IsOn;
        WLSDKManager.Instance.ShowInterstitial("1", null, delegate {

      });
    }
}

/*
 * Drives the main menu. Start restores the saved sound setting. Two buttons switch the sound: each
 * writes "SoundOn", sets the global AudioListener volume and swaps which button is visible, so
 * only the opposite action is offered. Other handlers load the level select scene, open store
 * pages or quit, and disabling the menu hides the banner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;




public class MainMenu : MonoBehaviour
{
    public GameObject SoundOn;
    public GameObject SoundOff;    

    private void Awoke()
    {
        AdsManager.Instance.ShowBannerAtTop();
    }
    // Use this for initialization
    void Start ()
    {
        // Value 1 shows the SoundOff button and sets volume 1. Value 0 shows SoundOn and volume 0.
        // Any other value leaves everything as the scene set it.
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
            AudioListener.volume = 1;
        }

        else if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
            AudioListener.volume = 0;
        }



    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// The scene name must match a scene in the build, or loading fails.
    /// </summary>
    public void Play()
    {
        SceneManager.LoadScene("LevelSelection");
    }

    public void RateUs()
    {
        // RateUs, MoreGames and the four handlers below it each open a fixed store address with
        // Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractor.farming");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/search?q=examplestudio&hl=en");
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("");
    }

    public void parado()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parking.simulator.adventure");
    }

    public void water()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.water.slide.racing");
    }

    public void quard()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.quad.bike.offroad");
    }

    public void truck()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truck.adventure.racing");
    }

    public void Exit()
    {

        // Application.Quit is ignored in the editor, so Exit only takes effect in a built player.
        Application.Quit();

    }

    public void VolumeOn()
    {
        // Saving 1 here makes the next Start take its first branch and restore full volume.
        PlayerPrefs.SetInt("SoundOn", 1);
        AudioListener.volume = 1;
        SoundOn.SetActive(false);
        SoundOff.SetActive(true);

    }

    public void VolumeOff()
    {
        // Saving 0 makes the next Start mute audio and show the SoundOn button again.
        PlayerPrefs.SetInt("SoundOn", 0);
        AudioListener.volume = 0;
        SoundOn.SetActive(true);
        SoundOff.SetActive(false);


    }

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
}

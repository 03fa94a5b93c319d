/*
 * Finishes levels 2, 4 and 6 by watching the static FinishedShapes counter, which FarmShapes
 * triggers raise. Start resets the counter and caches the saved level and unlock progress. Update
 * mirrors the counter onto the slider each frame. Once the counter reaches 24, Update shows the
 * complete panel, records the unlock and disables this component. Disabling the component also
 * fires OnDisable, which hides the banner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Completes levels 2, 4 and 6 once enough shapes have been counted through the static
/// FinishedShapes.
/// </summary>
public class LevelCompleteManager : MonoBehaviour
{

    public GameObject LevelCompletePanel;

    /// <summary>
    /// Static values outlive scene loads, so Start must zero this and j before any shape can be
    /// counted.
    /// </summary>
    public static int FinishedShapes = 0;
    public static int j;
    public Slider Slider;
    private int LevelNumber, LevelToBe;
   

    private void Awoke()
    {
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();
    }
    // Use this for initialization
    void Start ()
    {
        FinishedShapes = 0;
        j = 0;
        LevelNumber = PlayerPrefs.GetInt("LevelNumber");
        LevelToBe = PlayerPrefs.GetInt("LevelUnlocked");

    }
	
	// Update is called once per frame
	void Update ()
    {
        Slider.value = FinishedShapes;

        // The value 24 is the number of shape triggers a level needs. Because the check is at
        // least 24 and not equal to 24, any extra counts still finish the level.
        if (FinishedShapes >= 24)
        {
            if (PlayerPrefs.GetInt("LevelNumber") == 2)
            {
                LevelCompletePanel.SetActive(true);

                // The unlock is only raised, never lowered. For example, playing level 4 with
                // LevelUnlocked at 3 saves 4. Replaying level 2 with LevelUnlocked at 6 leaves the
                // save as it is.
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 2);
                }

            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 4)
            {
                LevelCompletePanel.SetActive(true);

                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 4);
                }
            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 6)
            {
                LevelCompletePanel.SetActive(true);

                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 6);
                }
            }

            // Stopping Update keeps the panel and save from being applied again on later frames.
            this.enabled = false;
        }
       
    }

    /// <summary>
    /// Each of these four button handlers opens a fixed store listing in the system browser or
    /// store app.
    /// </summary>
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

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
}

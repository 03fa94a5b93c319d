/*
 * Tracks crop spraying for levels 7 and 9. StartSpray turns on the spray effect and hides its
 * button. After that, each "Wheat" object the trigger touches is repainted with Mat, has its
 * collider turned off so it counts only once, and adds 0.02 to the slider. Once the total reaches
 * 14, about 700 stalks, Update raises the save and shows the complete panel for level 7 or 9, then
 * disables itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using StartApp;

public class WheatColorChange : MonoBehaviour
{
    public GameObject LevelComplete;
    public Material Mat;
    bool spray;
    public GameObject Spray;
    public GameObject spraybtn;
    float WheatSprayed;
    public Slider Slider;
    private int LevelNumber, LevelToBe;


    // Use this for initialization
    void Start()
    {


        LevelNumber = PlayerPrefs.GetInt("LevelNumber");
        LevelToBe = PlayerPrefs.GetInt("LevelUnlocked");


    }

    // Update is called once per frame
    void Update()
    {
        {
            // The component is disabled even in levels other than 7 and 9, so the check runs to
            // completion only once.
            if (WheatSprayed >= 14)
            {
                if (PlayerPrefs.GetInt("LevelNumber") == 7)
                {
                    // The unlock only moves forward. For example, playing level 9 with 8 unlocked
                    // saves 9, while replaying level 7 after unlocking 9 keeps 9.
                    if (LevelNumber >= LevelToBe)
                    {
                        PlayerPrefs.SetInt("LevelUnlocked", 7);
                    }

                    LevelComplete.SetActive(true);

                }

                else if (PlayerPrefs.GetInt("LevelNumber") == 9)
                {
                    if (LevelNumber >= LevelToBe)
                    {
                        PlayerPrefs.SetInt("LevelUnlocked", 9);
                    }

                    LevelComplete.SetActive(true);
                }

                   

                this.enabled = false;
            }

        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Wheat" && spray)
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            // Assigning sharedMaterial swaps the material on this renderer without making a
            // per-object copy.
            other.gameObject.GetComponent<Renderer>().sharedMaterial = Mat;
            WheatSprayed = WheatSprayed + 0.02f;
            Slider.value = WheatSprayed;
        }
    }

    /// <summary>
    /// Spraying stays on from this call to the end of the level, because nothing in this component
    /// sets spray back to false.
    /// </summary>
    public void StartSpray()
    {
        Spray.SetActive(true);
        spray = true;
        spraybtn.SetActive(false);

    }

}

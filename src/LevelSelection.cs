/*
 * Runs the level select screen. Start hides one lock icon for every level index from 0 up to the
 * saved "LevelUnlocked" value, inclusive. For example, a saved value of 2 hides locks 0, 1 and 2.
 * OpenLevel stores the chosen level and a "Truck" choice, shows the loading panel and, five
 * seconds later, loads the single "Level1" scene. Every level shares that scene and reads
 * "LevelNumber" to decide what to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public GameObject LoadingPanel;
    public GameObject LevelComplete;
    float WheatSprayed;
    public GameObject[] LevelLocks;



    // Use this for initialization
    void Start ()
    {
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();

        for (int i = 0; i <= PlayerPrefs.GetInt("LevelUnlocked"); i++)
        {
            LevelLocks[i].SetActive(false);

        }

    }

    // Update is called once per frame
    void Update ()
    {
        
    }

    public void back()
    {
        SceneManager.LoadScene("Main");
    }
    public void OpenLevel(int i)  
    {
        PlayerPrefs.SetInt("LevelNumber", i);

        LoadingPanel.SetActive(true);

        // Levels 1 and 10 save vehicle 1 and levels 2 to 9 save vehicle 2. Any other number leaves
        // the previous "Truck" value in place.
        if (i == 1 || i == 10)
            PlayerPrefs.SetInt("Truck", 1);

        else if (i == 2 || i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8 || i == 9)
            PlayerPrefs.SetInt("Truck", 2);



        StartCoroutine(Delay());


    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Level1");
    }

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
}

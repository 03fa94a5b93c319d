/*
 * Ends levels 3, 5, 8 and 10 when the tractor reaches the object tagged "FillTrigger". The tractor
 * is frozen at once. After a two second delay, the save is updated for levels 3, 5 and 8, and then
 * the complete panel LC is shown. Level 10 shows the panel without changing the save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelCompleteTriggers : MonoBehaviour
{

    public GameObject Tractor;
    public GameObject LC;
    private int LevelNumber, LevelToBe;

    private void Awoke()
    {
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();
     
      
    }
    // Use this for initialization
    void Start()
    {
        LevelNumber = PlayerPrefs.GetInt("LevelNumber");
        LevelToBe = PlayerPrefs.GetInt("LevelUnlocked");

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "FillTrigger")
        {
            // Turning off the driving controller and making the body kinematic stops both player
            // input and physics. Nothing here undoes this, so the tractor stays frozen behind the
            // panel.
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine(Delay());

        }


    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2);

        if (PlayerPrefs.GetInt("LevelNumber") == 3)
        {
            // The cached values come from Start. The save is raised only when this level is at or
            // past the current unlock.
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 3);
            }

            LC.SetActive(true);

        }

        else if (PlayerPrefs.GetInt("LevelNumber") == 5)
        {
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 5);
            }

            LC.SetActive(true);

        }

        else if (PlayerPrefs.GetInt("LevelNumber") == 8)
        {
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 8);
            }

            LC.SetActive(true);

        }

        else if (PlayerPrefs.GetInt("LevelNumber") == 10)
        {


            LC.SetActive(true);

        }

    }

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
}

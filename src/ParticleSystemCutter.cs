/*
 * Runs harvester cutting for levels 1 and 10 and the grain transfer of level 10. A UI button calls
 * CutterAnim to raise or lower the cutter. While the cutter is lowered, each "Wheat" object the
 * trigger touches is destroyed and adds 0.02 to the progress shown on the slider. Level 1
 * completes at 14, about 700 stalks. Level 10 at 14.5, about 725 stalks, instead opens the next
 * trigger. RotateGrainDropper then parks the harvester, switches to the tractor camera and pours
 * grain for 16 seconds before handing control back to the tractor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ParticleSystemCutter : MonoBehaviour
{
    public Animator[] anim;
    bool Lowered;
    bool entering = true;
    bool leaving;
    public ParticleSystem Particles;
    public ParticleSystem GrainDrop;
    float WheatCollect;
    public Slider Slider;
    public GameObject LevelCompletePanel, TractorWheat;
    public GameObject HarvesterCam, TractorCam, Tractor, Harvester, MyCamera, LevelCompleteTrigger, Level10trigger;
    public GameObject GrainBtn, ArrowTrigger, ThresherBtn, ArrowIndicator, farmIndicator, HarvesterTransform;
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
        if (WheatCollect >= 14 && PlayerPrefs.GetInt("LevelNumber") == 1)
        {
            AdsManager.Instance.ShowUnityAddAndHeyzapp();
            LevelCompletePanel.SetActive(true);
            // The unlock below still runs in this same call, because disabling the component only
            // stops later Update calls.
            this.enabled = false;

            if (LevelNumber >= LevelToBe && PlayerPrefs.GetInt("LevelNumber") == 1)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 1);
            }
        }

        else if (WheatCollect >= 14.5f && PlayerPrefs.GetInt("LevelNumber") == 10)
        {
            // This branch never disables the component, so it repeats every frame once the value
            // is reached. Repeating SetActive with the same value changes nothing.
            Level10trigger.SetActive(true);
            farmIndicator.SetActive(false);
            Slider.gameObject.SetActive(false);

        }
    }
    private void OnTriggerEnter(Collider other)
    {

        // Wheat is counted only while the cutter is lowered, which is the state between the first
        // and second CutterAnim calls.
        if (other.tag == "Wheat" && Lowered)
        {
            Destroy(other.gameObject);
            Particles.Play();
            // The float adds up 0.02 steps, so the exact count at which 14 is reached can differ
            // by about one from 700.
            WheatCollect = WheatCollect + 0.02f;
            Slider.value = WheatCollect;
        }
    }

    public void CutterAnim()
    {
        ArrowIndicator.SetActive(false);

        // entering and leaving always hold opposite values, so each call toggles the cutter.
        // Activate lowers it and Stop raises it.
        if (entering)
        {
            anim[0].SetTrigger("Activate");
            anim[1].SetTrigger("Activate");
            entering = false;
            Lowered = true;
            leaving = true;
        }


        else if (leaving)
        {
            anim[0].SetTrigger("Stop");
            anim[1].SetTrigger("Stop");
            entering = true;
            leaving = false;
            Lowered = false;
        }

        ThresherBtn.SetActive(false);
    }

    public void RotateGrainDropper()
    {
        anim[2].SetTrigger("Activate");

        LevelCompleteTrigger.SetActive(true);
        HarvesterCam.SetActive(false);
        TractorCam.SetActive(true);
        // The harvester is snapped to a marker and frozen so it sits still while the tractor takes
        // over.
        Harvester.transform.position = HarvesterTransform.transform.position;
        Harvester.transform.rotation = HarvesterTransform.transform.rotation;
        Harvester.GetComponent<RCC_CarControllerV3>().enabled = false;
        Harvester.GetComponent<Rigidbody>().isKinematic = true;
        GrainBtn.SetActive(false);
        StartCoroutine(DropGrain());


    }

    IEnumerator DropGrain()
    {
        yield return new WaitForSeconds(6);
        GrainDrop.Play();
        TractorWheat.SetActive(true);
        StartCoroutine(EndGrainDrop());
    }

    IEnumerator EndGrainDrop()
    {
        yield return new WaitForSeconds(10);
        // Saving "Truck" 2 here means later loads use vehicle 2, the same value LevelSelection
        // saves for levels 2 to 9.
        PlayerPrefs.SetInt("Truck", 2);
        GrainDrop.Stop();
        // Only the tractor is released. The harvester stays frozen from RotateGrainDropper.
        Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
        Tractor.GetComponent<Rigidbody>().isKinematic = false;

        ArrowTrigger.SetActive(true);

    }

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
}

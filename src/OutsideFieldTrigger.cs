/*
 * Runs the middle stage of levels 3, 5, 8 and 10 at a field exit trigger. For levels 3, 5 and 8,
 * the "FillTrigger" contact disables this collider and freezes the tractor, then starts a chain of
 * coroutines. Level 3 plays an animation and waits 6 seconds before grain falls for 10 more, 16
 * seconds in all. Levels 5 and 8 fade the screen and wait 1.5 seconds to show cows or fertilizer,
 * then release the tractor 2 seconds later, 3.5 seconds in all. Each chain ends by showing the
 * level complete trigger, pointing the minimap at it, restoring the tractor and destroying this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OutsideFieldTrigger : MonoBehaviour
{
    public Animator Anim;
    public GameObject Tractor;
    public GameObject LevelCompleteTrig;
    public GameObject Cows;
    public GameObject Fertilizer;
    public GameObject GrainDropBtn;

    public ParticleSystem GrainDrop;
    public GameObject TractorWheat;
    public GameObject ScreenFade;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 3)
        {
            // Disabling the collider first stops a second contact from restarting the coroutine
            // chain while it runs.
            GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            Anim.SetTrigger("Activate");
            StartCoroutine(DropGrain());
            
        }

        else if (other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 5)
        {
            GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            ScreenFade.SetActive(true);
            StartCoroutine(ShowCows());

        }

        else if (other.tag == "FillTrigger" && PlayerPrefs.GetInt("LevelNumber") == 8)
        {
            GetComponent<BoxCollider>().enabled = false;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            ScreenFade.SetActive(true);
            StartCoroutine(ShowFertilizer());
        }


        else if (other.tag == "HarvesterFiller" && PlayerPrefs.GetInt("LevelNumber") == 10)
        {
            // Level 10 only shows the grain button here and leaves the tractor free to drive.
            GrainDropBtn.SetActive(true);
        }

    }

    IEnumerator DropGrain()
    {
        yield return new WaitForSeconds(6);
        GrainDrop.Play();
        TractorWheat.SetActive(true);
        // The second wait begins only after grain starts, which gives the animation time to finish
        // before the particles play.
        StartCoroutine(EndGrainDrop());
    }

    IEnumerator EndGrainDrop()
    {
        yield return new WaitForSeconds(10);
        GrainDrop.Stop();
        // Physics is turned back on before the controller so the controller starts with a moving
        // body.
        Tractor.GetComponent<Rigidbody>().isKinematic = false;
        Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
        LevelCompleteTrig.SetActive(true);
        bl_MiniMapItem.MyTarget = LevelCompleteTrig.transform;
        // Destroying this object also stops any coroutine still running on it, so this is the last
        // step of each chain.
        Destroy(gameObject);
    }

    IEnumerator ReleaseTractor()
    {
        yield return new WaitForSeconds(2);
        Tractor.GetComponent<Rigidbody>().isKinematic = false;
        Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
        LevelCompleteTrig.SetActive(true);
        bl_MiniMapItem.MyTarget = LevelCompleteTrig.transform;
        // Destroying this object ends the cows and fertilizer chains after the tractor is
        // released.
        Destroy(gameObject);
    }

    IEnumerator ShowCows()
    {
        yield return new WaitForSeconds(1.5f);
        Cows.SetActive(true);
        LevelCompleteTrig.SetActive(true);
        // The minimap target is set here and set again in ReleaseTractor. Both times it gets the
        // same transform.
        bl_MiniMapItem.MyTarget = LevelCompleteTrig.transform;
        ScreenFade.SetActive(false);
        StartCoroutine(ReleaseTractor());
    }

    IEnumerator ShowFertilizer()
    {
        yield return new WaitForSeconds(1.5f);
        Fertilizer.SetActive(true);
        LevelCompleteTrig.SetActive(true);
        bl_MiniMapItem.MyTarget = LevelCompleteTrig.transform;
        ScreenFade.SetActive(false);
        StartCoroutine(ReleaseTractor());
    }

}

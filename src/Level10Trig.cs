/*
 * Shows the grain drop button while an object tagged "Level10" is inside this trigger, and hides
 * it again when that object leaves.
 */
using UnityEngine;

public class Level10Trig : MonoBehaviour
{
    public GameObject GrainDropBtn;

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


        if (other.tag == "Level10")
        {
            GrainDropBtn.SetActive(true);
        }


    }

    private void OnTriggerExit(Collider other)
    {

        if (other.tag == "Level10")
        {
            GrainDropBtn.SetActive(false);
        }



    }

}

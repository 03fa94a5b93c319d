/*
 * Sits on an attachable implement. When a collider tagged Attach enters and this object carries
 * one of the six equipment tags, the Attach button is shown. A collider tagged Front instead shows
 * the ReverseOnly hint.
 */
using UnityEngine;

public class EquipmentAttach : MonoBehaviour {
    public GameObject Attach;
    public GameObject ReverseOnly;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        // An Attach collider meeting an object with none of these tags shows nothing, because the
        // Front check then fails too.
        if(other.tag=="Attach" && gameObject.tag=="Rower")
        {
            Attach.SetActive(true);
        }
        else if (other.tag == "Attach" && gameObject.tag == "SeedLine")
        {
            Attach.SetActive(true);
        }
        else if (other.tag == "Attach" && gameObject.tag == "SeedDrop")
        {
            Attach.SetActive(true);
        }
        else if (other.tag == "Attach" && gameObject.tag == "WaterTank")
        {
            Attach.SetActive(true);
        }
        else if (other.tag == "Attach" && gameObject.tag == "PestTank")
        {
            Attach.SetActive(true);
        }
        else if (other.tag == "Attach" && gameObject.tag == "Lorry")
        {
            Attach.SetActive(true);
        }

        else if (other.tag == "Front")
        {
            ReverseOnly.SetActive(true);
        }


    }
    void OnTriggerExit(Collider other)
    {
        // Exit ignores the leaving collider's tag, so any collider leaving clears both objects.
        Attach.SetActive(false);
        ReverseOnly.SetActive(false);
    }
}

/*
 * Shows ground overlay planes that mark field progress in levels 2 to 6, with the level read from
 * the saved "LevelNumber" preference. Start restores earlier progress: levels 3 and 4 begin with
 * the row plane and levels 5 and 6 with the straight plane. When the tool object tagged for the
 * current level enters this trigger, the next plane appears. The trigger then adds one to the
 * static counter that LevelCompleteManager reads every frame, and switches off its own collider so
 * it counts only once.
 */
using UnityEngine;

/// <summary>
/// Swaps the ground overlay planes as each field stage finishes, and counts finished stages in
/// LevelCompleteManager.FinishedShapes.
/// </summary>
public class FarmShapes : MonoBehaviour
{

    public GameObject PlaneRow, PlaneStraight, PlaneSeed;
    public GameObject LevelCompletePanel;
    public Animator[] Anim;

    /// <summary>
    /// Static, so any script can read it without a reference; it is set true only by
    /// AnimTriggers(1).
    /// </summary>
    public static bool RowerDown;

	// Use this for initialization
	void Start ()
    {
        if (PlayerPrefs.GetInt("LevelNumber") == 3 || PlayerPrefs.GetInt("LevelNumber") == 4)
        {
            PlaneRow.SetActive(true);
        }

        else if (PlayerPrefs.GetInt("LevelNumber") == 5 || PlayerPrefs.GetInt("LevelNumber") == 6)
        {
            PlaneStraight.SetActive(true);
        }

    }
	
	// Update is called once per frame
	void Update ()
    {



	}

    private void OnTriggerEnter(Collider other)
    {


        // Each branch needs both the right tag and the right level, so a tool passing through in
        // another level changes nothing. Level 4 adds the straight plane on top of level 2's row
        // work, and level 6 adds the seed plane on top of both.
        if (other.tag == "Rower" && PlayerPrefs.GetInt("LevelNumber") == 2)
        {
            PlaneRow.SetActive(true);
            LevelCompleteManager.FinishedShapes++;
            // Turning the collider off stops later contacts from counting this shape again toward
            // the 24 needed.
            GetComponent<BoxCollider>().enabled = false;


        }

        else if (other.tag == "SeedLine" && PlayerPrefs.GetInt("LevelNumber") == 4)
        {
            PlaneRow.SetActive(false);
            PlaneStraight.SetActive(true);
            LevelCompleteManager.FinishedShapes++;
            GetComponent<BoxCollider>().enabled = false;
        }

        else if (other.tag == "SeedDrop" && PlayerPrefs.GetInt("LevelNumber") == 6)
        {
            PlaneRow.SetActive(false);
            PlaneStraight.SetActive(true);
            PlaneSeed.SetActive(true);
            LevelCompleteManager.FinishedShapes++;
            GetComponent<BoxCollider>().enabled = false;
        }
      
    }

    /// <summary>
    /// Only 1 does anything: it fires the "RowerDown" trigger on the first animator. Any other
    /// value is ignored.
    /// </summary>
    public void AnimTriggers(int i)
    {
        if(i == 1)
        {
            Anim[0].SetTrigger("RowerDown");
            RowerDown = true;
        }


   
            
    }


}

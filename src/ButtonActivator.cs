/*
 * When any collider enters this trigger, shows one button picked by the saved LevelNumber: button
 * 0 for levels 1 and 10, button 1 for level 7, button 2 for level 9.
 */
using UnityEngine;

public class ButtonActivator : MonoBehaviour {
    public GameObject[] Buttons;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        // A missing LevelNumber pref reads as 0 and matches no branch, so no button is shown.
        if(PlayerPrefs.GetInt("LevelNumber")==1||PlayerPrefs.GetInt("LevelNumber")==10)
        {
            Buttons[0].SetActive(true);
        }
        else if(PlayerPrefs.GetInt("LevelNumber")==7)
        {
            Buttons[1].SetActive(true);
        }
        else if(PlayerPrefs.GetInt("LevelNumber")==9)
        {
            Buttons[2].SetActive(true);
        }
    }
}

using UnityEngine;

/// <summary>
/// Lets the StartApp plugin handle the Android back key first.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The app quits only when the plugin does not consume the back press.
            if (!StartApp.StartAppWrapper.onBackPressed(this.gameObject.name))
            {
                exit();
            }
        }
    }

    private void exit()
    {
        Application.Quit();
    }
}

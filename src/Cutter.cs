/*
 * Runs one level of the farming scene. Start reads the saved LevelNumber and sets the countdown to
 * 160 seconds, or 200 for level 10. It also turns on that level's vehicle, camera, instruction
 * panel, guide arrows and equipment triggers, then starts a once-per-second Timer. Update watches
 * the countdown and shows the fail panel at zero. UI buttons call Attach to swap in equipment, and
 * also drive pause, sound, scene changes and steering mode. Sound choice carries across scenes
 * through the SoundOn pref, steering through the shared RCC_Settings instance, and AdsManager is
 * called on load, pause and failure.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Cutter : MonoBehaviour {
    /// <summary>
    /// Only level 3 uses this pose, and it copies it onto the Harvester, not the Tractor.
    /// </summary>
    public Transform TractorPosition;

    /// <summary>
    /// For level n, Start turns on ArrowTriggers[n-1] and InstructionPanels[n-1].
    /// </summary>
    public GameObject[] ArrowTriggers;
    public GameObject[] InstructionPanels;
    /// <summary>
    /// Arrows, AttachBtn and EquipmentActivators share indexes: index k belongs to Attach(k+1), so
    /// Attach(1) clears Arrows[0] and AttachBtn[0].
    /// </summary>
    public GameObject[] Arrows;
    public GameObject[] Slider;
    public GameObject[] AttachBtn;
    public GameObject[] EquipmentActivators;
    public GameObject[] LevelCompleteTrigger;

    public GameObject VolumeOn;
    public GameObject Volumeoff;
    public GameObject PausePanel;
    public GameObject Trailer;
    public GameObject Rower;
    public GameObject SeedLine;
    public GameObject SeedDrop;
    public GameObject Rower2;
    public GameObject SeedLine2;
    public GameObject SeedDrop2;
    public GameObject WaterTank;
    public GameObject WaterTank2;
    public GameObject PestTank;
    public GameObject PestTank2;
    public GameObject Lorry;
    public GameObject Lorry2;
    public GameObject FarmStart;
    public GameObject FarmCultivated;
    public GameObject FarmSeeded;
    public GameObject FarmLined;
    public GameObject Harvester;
    public GameObject Camera;
    public GameObject Tractor;
    public GameObject Emptyharvester;
    public GameObject StartCutting;
    public GameObject WheatFulLength;
    public GameObject Level3Trigger;
    public GameObject Farms;
    public GameObject Level5Trigger;
    public GameObject Level8Trigger;
    public GameObject WheatGreen;
    public GameObject LevelFailPanel;
    public GameObject WheatLightYellow;
    public GameObject TractorNewPosition;
    public GameObject LevelComplete;
    public GameObject WaterSprayBtn;
    public GameObject PestSprayBtn;
    public GameObject FarmIndicator;
    public GameObject HarvesterCam;
    public GameObject TractorCam;
    public GameObject ButtonTrigger;

    /// <summary>
    /// Seconds left, counted down by Timer. Start overwrites it for levels 1 to 10. For any other
    /// LevelNumber it keeps the inspector value, and the timer still starts.
    /// </summary>
    public float time;
    public Text TimeText;

    /// <summary>
    /// Always 0, 1 or 2 between ChangeControls calls: 0 is the default steering, 1 is the steering
    /// wheel and 2 is the accelerometer.
    /// </summary>
    int steeringMode;
    void Awake () {
        steeringMode = 0;
        // Both flags off matches mode 0, keeping the RCC settings in step with steeringMode when a
        // level loads.
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        AdsManager.Instance.ShowUnityAddAndHeyzapp();
        // Hidden at load, so completion UI only appears once something else turns it on.
        LevelComplete.SetActive(false);
        
    }

	// Use this for initialization
	void Start () {
        // This banner stays up until OnDisable hides it.
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowInterstitial();
        enabled = true;
        // A missing SoundOn pref reads as 0, so sound starts muted with the VolumeOn button shown,
        // as SoundOff leaves them; any other value leaves the icons as placed in the scene.
        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            Volumeoff.SetActive(false);
            VolumeOn.SetActive(true);
            AudioListener.volume = 0;
        }
        
        else if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            Volumeoff.SetActive(true);
            VolumeOn.SetActive(false);
            AudioListener.volume = 1;
        }


        // Only one branch runs. Levels 1 and 10 hand control to the Harvester and the rest to the
        // Tractor. Each level turns on the equipment marker for the Attach step it needs; for
        // example, level 2 uses index 0, the rower taken by Attach(1).
        if (PlayerPrefs.GetInt("LevelNumber") == 1)
        {
            time = 160;
            ArrowTriggers[0].SetActive(true);
            PlayerPrefs.SetInt("Truck", 1);
            WheatFulLength.SetActive(true);
            HarvesterCam.SetActive(true);
            // A vehicle can be driven only after its controller is enabled and its Rigidbody stops
            // being kinematic. Vehicles not chosen keep the state they have in the scene.
            Harvester.GetComponent<RCC_CarControllerV3>().enabled = true;
            Harvester.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[0].SetActive(true);
            Slider[0].SetActive(true);
            Farms.SetActive(true);
            FarmIndicator.SetActive(true);
            ButtonTrigger.SetActive(true);

        }
        else if(PlayerPrefs.GetInt("LevelNumber") == 2)
        {
            time = 160;
            ArrowTriggers[1].SetActive(true);
            Farms.SetActive(true);
            TractorCam.SetActive(true);
            // Only level 2 retargets the RCC_Camera, pointing it at the Tractor.
            Camera.GetComponent<RCC_Camera>().playerCar = Tractor.transform;
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[1].SetActive(true);
            Slider[1].SetActive(true);
            FarmCultivated.SetActive(true);
            Arrows[0].SetActive(true);
            EquipmentActivators[0].SetActive(true);
            FarmIndicator.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("LevelNumber") == 3)
        {
            time = 160;
            ArrowTriggers[2].SetActive(true);
            Farms.SetActive(true);
            Harvester.transform.position = TractorPosition.position;
            Harvester.transform.rotation = TractorPosition.rotation;


            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            TractorCam.SetActive(true);
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[2].SetActive(true);
            FarmCultivated.SetActive(true);
            // Index 5 is the lorry hookup. Levels 3, 5 and 8 all use it, and Attach(6) then turns
            // on each of these levels' own trigger.
            Arrows[5].SetActive(true);
            EquipmentActivators[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 4)
        {
            time = 160;
            ArrowTriggers[3].SetActive(true);
            TractorCam.SetActive(true);
            Farms.SetActive(true);
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[3].SetActive(true);
            // Levels use Slider[0] or Slider[1]; levels 3, 5 and 8 show neither.
            Slider[1].SetActive(true);
            FarmLined.SetActive(true);
            Arrows[1].SetActive(true);
            EquipmentActivators[1].SetActive(true);
            FarmIndicator.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 5)
        {
            time = 160;
            ArrowTriggers[4].SetActive(true);
            Farms.SetActive(true);
            TractorCam.SetActive(true);
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[4].SetActive(true);

            FarmLined.SetActive(true);
            Arrows[5].SetActive(true);
            EquipmentActivators[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 6)
        {
            time = 160;
            ArrowTriggers[5].SetActive(true);
            TractorCam.SetActive(true);
            Farms.SetActive(true);

            
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[5].SetActive(true);
            FarmSeeded.SetActive(true);
            Slider[1].SetActive(true);
            Arrows[2].SetActive(true);
            EquipmentActivators[2].SetActive(true);
            FarmIndicator.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 7)
        {
            time = 160;
            ArrowTriggers[6].SetActive(true);
            TractorCam.SetActive(true);

            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[6].SetActive(true);
            WheatGreen.SetActive(true);
            Arrows[4].SetActive(true);
            Slider[0].SetActive(true);
            EquipmentActivators[4].SetActive(true);
            FarmIndicator.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 8)
        {
            time = 160;
            ArrowTriggers[7].SetActive(true);
            TractorCam.SetActive(true);
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[7].SetActive(true);
            WheatLightYellow.SetActive(true);
            Arrows[5].SetActive(true);
            EquipmentActivators[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 9)
        {
            time = 160;
            ArrowTriggers[8].SetActive(true);
            TractorCam.SetActive(true);
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[8].SetActive(true);
            WheatLightYellow.SetActive(true);
            Arrows[3].SetActive(true);
            Slider[0].SetActive(true);
            EquipmentActivators[3].SetActive(true);
            FarmIndicator.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 10)
        {
            time = 200;
            // Level 10 shares level 1's harvester setup and button trigger, but has 200 seconds.
            // Trailer and Lorry are already visible here.
            ButtonTrigger.SetActive(true);
            ArrowTriggers[9].SetActive(true);
            HarvesterCam.SetActive(true);
            WheatFulLength.SetActive(true);
            Harvester.GetComponent<RCC_CarControllerV3>().enabled = true;
            Harvester.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels[9].SetActive(true);
            Slider[0].SetActive(true);
            Trailer.SetActive(true);
            Lorry.SetActive(true);
            FarmIndicator.SetActive(true);
            // Moves the Tractor to a new pose for level 10 only; the Tractor's controller stays
            // off.
            Tractor.transform.position = TractorNewPosition.transform.position;
            Tractor.transform.rotation = TractorNewPosition.transform.rotation;
        }
        // The first tick comes after 1 second and then every second, so 160 ticks take time from
        // 160 to 0. Invoke timing follows Time.timeScale, so the countdown stops while Pause holds
        // timeScale at 0.
        InvokeRepeating("Timer", 1, 1);
    }
	
	// Update is called once per frame
	void Update () {
        // Using <= rather than == also catches a negative or fractional inspector value, such as
        // 0.5, which steps to -0.5 and never equals 0.
        if (time <= 0)
        {
            LevelFailPanel.SetActive(true);
            // Stopping the invoke freezes time and the label at the point of failure, so the count
            // cannot go further below zero.
            CancelInvoke("Timer");
            AdsManager.Instance.ShowUnityAddAndHeyzapp();

            // Disabling stops Update, so the fail panel and ad run only once. Disabling also calls
            // OnDisable, which hides the banner.
            enabled = false;
        }
	}
    /// <summary>
    /// The i argument comes from the attach buttons and runs from 1 to 6. Each case shows the
    /// Trailer and the attached equipment, hides the matching stand-alone copy, and clears that
    /// equipment's arrow and attach button. Any other value does nothing.
    /// </summary>
    public void Attach(int i)
    {
        if(i==1)
        {
            Rower2.SetActive(false);
            Trailer.SetActive(true);
            Rower.SetActive(true);
            Arrows[0].SetActive(false);
            AttachBtn[0].SetActive(false);
        }
        else if(i == 2)
        {
            Trailer.SetActive(true);
            SeedLine.SetActive(true);
            SeedLine2.SetActive(false);
            Arrows[1].SetActive(false);
            AttachBtn[1].SetActive(false);
        }
        else if (i == 3)
        {
            Trailer.SetActive(true);
            SeedDrop.SetActive(true);
            SeedDrop2.SetActive(false);
            Arrows[2].SetActive(false);
            AttachBtn[2].SetActive(false);

        }
        else if (i == 4)
        {
            Trailer.SetActive(true);
            WaterTank.SetActive(true);
            WaterTank2.SetActive(false);
            // The water tank (4) and pest tank (5) cases turn ButtonTrigger back on. This matches
            // the ButtonActivator levels 9 and 7, which use these tanks.
            ButtonTrigger.SetActive(true);
            Arrows[3].SetActive(false);
            AttachBtn[3].SetActive(false);
        }
        else if (i == 5)
        {
            Trailer.SetActive(true);
            PestTank.SetActive(true);
            PestTank2.SetActive(false);
            ButtonTrigger.SetActive(true);
            Arrows[4].SetActive(false);
            AttachBtn[4].SetActive(false);
        }
        else if (i == 6)
        {
            Trailer.SetActive(true);
            Lorry.SetActive(true);
            Lorry2.SetActive(false);
            Arrows[5].SetActive(false);
            AttachBtn[5].SetActive(false);

            // Only levels 3, 5 and 8 get a follow-up trigger after the lorry is attached. In other
            // levels, Attach(6) only swaps the objects.
            if (PlayerPrefs.GetInt("LevelNumber") == 3)
            {
                Level3Trigger.SetActive(true);
            }
            if (PlayerPrefs.GetInt("LevelNumber") == 5)
            {
                Level5Trigger.SetActive(true);
            }
            if (PlayerPrefs.GetInt("LevelNumber") == 8)
            {
                Level8Trigger.SetActive(true);
            }
        }
    }
    public void InstructionOk(int i)
    {
        // The index comes from the panel's button and must be a valid index into
        // InstructionPanels.
        InstructionPanels[i].SetActive(false);
    }
    public void Restart()
    {
        // Time.timeScale is global and keeps its value across scene loads. Resetting it here
        // undoes a Pause before the scene reloads.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Next()
    {
        // Scenes loaded by name must be in the build settings, or the load fails.
        SceneManager.LoadScene("LevelSelection");
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("Main");
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void Pause()
    {
        AdsManager.Instance.ShowHeyzappAmob();

        // A timeScale of 0 also holds back physics and the Timer invokes until Back sets it to 1.
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        AdsManager.Instance.ShowUnityAddAndHeyzapp();
    }
    public void Back()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);

    }
    public void SoundOn()
    {
        // The saved value is what Start reads the next time a level loads.
        PlayerPrefs.SetInt("SoundOn", 1);
        AudioListener.volume = 1;
        VolumeOn.SetActive(false);
        Volumeoff.SetActive(true);
    }

    public void SoundOff()
    {
        PlayerPrefs.SetInt("SoundOn", 0);
        AudioListener.volume = 0;
        VolumeOn.SetActive(true);
        Volumeoff.SetActive(false);
    }
    void Timer()
    {
        time = time - 1;
        // The float is written through string concatenation, so whole seconds read as "Time :
        // 159".
        TimeText.text = "Time : " + time;
    }
    public void ChangeControls()
    {
        // Cycles through 1, 2 and 3; at 3 both flags go off and steeringMode returns to 0, so three
        // presses restore the default steering.
        steeringMode = steeringMode + 1;

        if (steeringMode == 1)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
        else if (steeringMode == 2)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;

        }
        else if (steeringMode == 3)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;

            steeringMode = 0;
        }
        
    }
    void OnDisable()
    {
        // Runs when Update disables this component after a time-out, and also when the object is
        // destroyed or the scene unloads.
        AdsManager.Instance.HideBanner();
    }
    /// <summary>
    /// This method and the three after it each open one fixed store page link and change no state.
    /// </summary>
    public void parado()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parking.simulator.prado.adventure");
    }
    public void water()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.slide.water.racing.free");
    }
    public void quard()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.quad.bike.offroad.ride.game");
    }
    public void truck()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truck.adventure.free.racing.game");
    }

}

/*
 * Checks each farming level by playing text commands through the game and asserting on scene
 * objects, saved PlayerPrefs keys and component state. Every test opens its level with the
 * inherited Level helper, which writes the unlocked count and clicks through the level selection,
 * and then sends click, enter, exit and wait commands. Small helpers read the saved unlocked
 * level, gather every object that shares a name, and decide whether a vehicle is being driven. The
 * tests run one at a time because they all share one global world.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Reads the same key that Level writes, so a test can see whether finishing a level raised it
    /// or left it alone.
    /// </summary>
    static int Unlocked => PlayerPrefs.GetInt("LevelUnlocked");

    /// <summary>
    /// Matches names exactly across every Transform found, so many loose copies, such as wheat
    /// pieces, are counted together.
    /// </summary>
    static GameObject[] Pieces(string name) =>
        Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();

    /// <summary>
    /// A vehicle counts as driven only when its controller is enabled and its body is not
    /// kinematic, so a vehicle held with only one of the two switched fails.
    /// </summary>
    void AssertDriven(string vehicle, bool driven)
    {
        Assert.Equal(driven, Get<RCC_CarControllerV3>(vehicle).enabled);
        Assert.Equal(!driven, Get<Rigidbody>(vehicle).isKinematic);
    }

    /// <summary>
    /// Each row gives the level, the vehicle that must be driven, the cutter's starting time, and
    /// the names that level shows beyond the shared scene set. For example, level 10 also shows
    /// Trailer and Lorry and allows 200 seconds instead of 160.
    /// </summary>
    [Theory]
    [InlineData(1, "Harvester", 160, "ArrowTriggers[0] InstructionPanels[0] HarvesterCam WheatFulLength Slider[0] Farms FarmIndicator ButtonTrigger")]
    [InlineData(2, "Tractor", 160, "ArrowTriggers[1] InstructionPanels[1] TractorCam FarmCultivated Slider[1] Farms FarmIndicator Arrows[0] EquipmentActivators[0]")]
    [InlineData(3, "Tractor", 160, "ArrowTriggers[2] InstructionPanels[2] TractorCam FarmCultivated Farms PlaneRow Arrows[5] EquipmentActivators[5]")]
    [InlineData(4, "Tractor", 160, "ArrowTriggers[3] InstructionPanels[3] TractorCam FarmLined Slider[1] Farms PlaneRow FarmIndicator Arrows[1] EquipmentActivators[1]")]
    [InlineData(5, "Tractor", 160, "ArrowTriggers[4] InstructionPanels[4] TractorCam FarmLined Farms PlaneStraight Arrows[5] EquipmentActivators[5]")]
    [InlineData(6, "Tractor", 160, "ArrowTriggers[5] InstructionPanels[5] TractorCam FarmSeeded Slider[1] Farms PlaneStraight FarmIndicator Arrows[2] EquipmentActivators[2]")]
    [InlineData(7, "Tractor", 160, "ArrowTriggers[6] InstructionPanels[6] TractorCam WheatGreen Slider[0] FarmIndicator Arrows[4] EquipmentActivators[4]")]
    [InlineData(8, "Tractor", 160, "ArrowTriggers[7] InstructionPanels[7] TractorCam WheatLightYellow Arrows[5] EquipmentActivators[5]")]
    [InlineData(9, "Tractor", 160, "ArrowTriggers[8] InstructionPanels[8] TractorCam WheatLightYellow Slider[0] FarmIndicator Arrows[3] EquipmentActivators[3]")]
    [InlineData(10, "Harvester", 200, "ArrowTriggers[9] InstructionPanels[9] HarvesterCam WheatFulLength Slider[0] FarmIndicator ButtonTrigger Trailer Lorry")]
    public void EachLevelSetsUpAsCutterStartSays(int level, string driven, float time, string shown)
    {
        Level(level);
        // Distinct is needed because many objects share a name, and the row lists each name once.
        var on = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Distinct();
        // These names are present in every level, so they are removed before the comparison and
        // each row lists only what its own level turns on.
        var scene = new[] { "Cutter", "ParticleSystemCutter", "LevelCompleteManager", "Tractor", "Harvester", "Camera", "Tyre",
            "TimeText", "Volumeoff", "VolumeOn", "ArrowIndicator", "FarmShape", "Rower2", "SeedLine2", "SeedDrop2", "WaterTank2", "PestTank2", "Lorry2" };
        // Both sides are sorted, so discovery order does not matter, and any extra or missing name
        // fails the test.
        Assert.Equal(shown.Split(' ').OrderBy(n => n), on.Except(scene).OrderBy(n => n));
        AssertDriven(driven, true);
        // The vehicle that is not used in this level must stay parked.
        AssertDriven(driven == "Tractor" ? "Harvester" : "Tractor", false);
        Assert.Equal(time, Get<Cutter>("Cutter").time);
    }

    [Fact]
    public void TheCountdownPausesResumesAndEndsInTheFailPanelOnce()
    {
        Level(1);
        var text = Get<Text>("TimeText");
        // Two seconds pass before the pause and five more pass while paused, so the text shows 158
        // out of 160.
        Play("wait 2", "click Pause", "wait 5");
        Assert.Equal("Time : 158", text.text);
        Assert.True(On("PausePanel"));
        // Back resumes the countdown, and one more second brings it to 157.
        Play("click Back", "wait 1");
        Assert.Equal("Time : 157", text.text);
        Assert.False(On("PausePanel"));
        // The fullscreen ad count is read before the end, so the test can check that exactly one
        // ad is added.
        var ads = AdsManager.Instance.FullScreenAds;
        // After 156 more seconds one second is left, so the fail panel must not be showing yet.
        Play("wait 156");
        Assert.False(On("LevelFailPanel"));
        // The final second ends the countdown, and the extra five seconds check that the panel and
        // the ad are not triggered again.
        Play("wait 1", "wait 5");
        Assert.Equal("Time : 0", text.text);
        Assert.True(On("LevelFailPanel"));
        Assert.Equal(ads + 1, AdsManager.Instance.FullScreenAds);
        Assert.False(AdsManager.Instance.BannerShown);
    }

    [Fact]
    public void LevelButtonsRestartRunningAndOpenTheirScenesAndLinks()
    {
        Level(2);
        // Restarting after three seconds starts the count again from 160, so one second later it
        // reads 159.
        Play("wait 3", "click Pause", "click Restart", "wait 1");
        Assert.Equal("Time : 159", Get<Text>("TimeText").text);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
        // The cutter's truck button prints the store link it opens.
        Assert.Contains("Opened URL: https://play.google.com/store/apps/details?id=com.example.truck.adventure.free.racing.game",
            Play("click Cutter.truck"));
        Play("click Next");
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        // Each later button is reached by reopening level 2 from the selection, because the
        // previous button left the level scene.
        Play("click OpenLevel 2", "wait 5", "click MainMenu");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Play("click Play", "click OpenLevel 2", "wait 5", "click Quit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void ChangeControlsCyclesWheelThenAccelerometerThenDefault()
    {
        Level(1);
        var settings = RCC_Settings.Instance;
        // Each click moves from wheel to accelerometer to neither, and the fourth pair checks that
        // the cycle wraps back to the wheel.
        foreach (var (wheel, accelerometer) in new[] { (true, false), (false, true), (false, false), (true, false) })
        {
            Play("click ChangeControls");
            Assert.Equal(wheel, settings.useSteeringWheelForSteering);
            Assert.Equal(accelerometer, settings.useAccelerometerForSteering);
        }
    }

    /// <summary>
    /// Each row gives the equipment number counted from 1, the level, the piece name, and the
    /// trigger expected afterwards, or null for none. For example, equipment 6 on level 3 uses
    /// AttachBtn[5] and Arrows[5] and then shows Level3Trigger.
    /// </summary>
    [Theory]
    [InlineData(1, 2, "Rower", null)]
    [InlineData(2, 4, "SeedLine", null)]
    [InlineData(3, 6, "SeedDrop", null)]
    [InlineData(4, 9, "WaterTank", "ButtonTrigger")]
    [InlineData(5, 7, "PestTank", "ButtonTrigger")]
    [InlineData(6, 3, "Lorry", "Level3Trigger")]
    [InlineData(6, 5, "Lorry", "Level5Trigger")]
    [InlineData(6, 8, "Lorry", "Level8Trigger")]
    public void AttachShowsThePieceAndHidesItsLooseCopyArrowAndButton(int equipment, int level, string piece, string next)
    {
        Level(level);
        // The loose copy is the piece's name with "2" added, and it only offers the attach button
        // when entered by the Attach collider.
        Play($"enter {piece}2 Attach");
        Assert.True(On($"AttachBtn[{equipment - 1}]"));
        Play("click Attach " + equipment);
        Assert.True(On(piece));
        Assert.True(On("Trailer"));
        foreach (var hidden in new[] { piece + "2", $"Arrows[{equipment - 1}]", $"AttachBtn[{equipment - 1}]" }) Assert.False(On(hidden));
        // Exactly the expected trigger must be on; when next is null, no trigger may show.
        foreach (var trigger in new[] { "ButtonTrigger", "Level3Trigger", "Level5Trigger", "Level8Trigger" }) Assert.Equal(trigger == next, On(trigger));
    }

    [Fact]
    public void Level1CountsEachWheatPieceOnlyWhileTheCutterIsLowered()
    {
        Level(1);
        // Five pieces enter before the cutter is lowered, so the five still found afterwards are
        // those uncounted ones, while the 699 counted pieces are gone.
        Play("enter ParticleSystemCutter Wheat 5", "click CutterAnim", "enter ParticleSystemCutter Wheat 699");
        Assert.Equal(5, Pieces("Wheat").Length);
        Assert.Equal("Activate", Get<Animator>("anim[1]").lastTrigger);
        // Raising the cutter again means the next piece is not counted, so the level stays
        // unfinished at 699.
        Play("click CutterAnim", "enter ParticleSystemCutter Wheat 1");
        Assert.Equal("Stop", Get<Animator>("anim[1]").lastTrigger);
        Assert.False(On("LevelComplete"));
        // Lowering the cutter again makes the 700th piece count, after which the slider must read
        // 14 to two decimals and the level completes.
        Play("click CutterAnim", "enter ParticleSystemCutter Wheat 1");
        Assert.Equal(14, Get<Slider>("Slider[0]").value, 2);
        Assert.True(Get<ParticleSystem>("Particles").isPlaying);
        Assert.True(On("LevelComplete"));
        Assert.Equal(1, Unlocked);
    }

    [Fact]
    public void AReplayOfLevel1NeverLowersTheUnlockedLevel()
    {
        // Even though level 1 is completed, the saved value of 5 must not drop to 1.
        Level(1, unlocked: 5);
        Play("click CutterAnim", "enter ParticleSystemCutter Wheat 700");
        Assert.True(On("LevelComplete"));
        Assert.Equal(5, Unlocked);
    }

    /// <summary>
    /// Each row gives the level, the equipment that counts there, and another piece of equipment
    /// that must not count.
    /// </summary>
    [Theory]
    [InlineData(2, "Rower", "SeedLine")]
    [InlineData(4, "SeedLine", "SeedDrop")]
    [InlineData(6, "SeedDrop", "Rower")]
    public void FieldLevelsCountEachShapeOnceForTheirOwnEquipment(int level, string equipment, string other)
    {
        Level(level);
        // A shape entered by the wrong equipment leaves the finished count at zero.
        Play("enter FarmShape " + other);
        Assert.Equal(0, LevelCompleteManager.FinishedShapes);
        Play($"enter FarmShape {equipment} 2");
        Assert.Equal(24, Get<Slider>("Slider[1]").value);
        Assert.True(On("LevelComplete"));
        // Finishing raises the unlocked value to the number of the level just played.
        Assert.Equal(level, Unlocked);
    }

    /// <summary>
    /// Each row gives the level, its fill point trigger, and how many seconds the tractor is held
    /// there.
    /// </summary>
    [Theory]
    [InlineData(3, "Level3Trigger", 16)]
    [InlineData(5, "Level5Trigger", 3.5)]
    [InlineData(8, "Level8Trigger", 3.5)]
    public void LorryLevelsHoldTheTractorAtTheFillPointThenFinish(int level, string fillPoint, double release)
    {
        Level(level);
        // Attach 6 is the lorry. The wait stops 0.1 seconds short of the release, so for level 3
        // the tractor is still held after 15.9 seconds and is freed at 16.
        Play("click Attach 6", $"enter {fillPoint} FillTrigger", $"wait {release - 0.1}");
        AssertDriven("Tractor", false);
        Play("wait 0.1");
        AssertDriven("Tractor", true);
        Assert.True(On("LevelCompleteTrig"));
        // After filling, the minimap points to the completion trigger, and the fill point has been
        // removed from the scene.
        Assert.Same(game.Find("LevelCompleteTrig").transform, bl_MiniMapItem.MyTarget);
        Assert.Null(game.Find(fillPoint));
        // At the completion trigger the tractor is held again, and the panel appears at two
        // seconds but not at 1.9.
        Play("enter LevelCompleteTrig FillTrigger", "wait 1.9");
        AssertDriven("Tractor", false);
        Assert.False(On("LevelComplete"));
        Play("wait 0.1");
        Assert.True(On("LevelComplete"));
        Assert.Equal(level, Unlocked);
    }

    /// <summary>
    /// Each row gives the level, the equipment number to attach, the tank name, and the spray
    /// button that the trigger shows.
    /// </summary>
    [Theory]
    [InlineData(7, 5, "PestTank", "PestSprayBtn")]
    [InlineData(9, 4, "WaterTank", "WaterSprayBtn")]
    public void SprayLevelsSprayEachPieceOnceWithTheNewMaterial(int level, int equipment, string tank, string button)
    {
        Level(level);
        // Five pieces enter before spraying starts, so they act as the unsprayed control group.
        Play("click Attach " + equipment, $"enter {tank} Wheat 5", "enter ButtonTrigger Tractor");
        Assert.True(On(button));
        Play("click StartSpray", $"enter {tank} Wheat 699");
        Assert.False(On(button));
        Assert.True(On("Spray"));
        // The five early pieces keep their collider and have no material. The 699 sprayed pieces
        // lose their collider and get "Mat", so none of them can be counted twice.
        Assert.Equal(5, Pieces("Wheat").Count(p => p.GetComponent<BoxCollider>().enabled && p.GetComponent<Renderer>().sharedMaterial == null));
        Assert.Equal(699, Pieces("Wheat").Count(p => !p.GetComponent<BoxCollider>().enabled && p.GetComponent<Renderer>().sharedMaterial.name == "Mat"));
        Assert.False(On("LevelComplete"));
        // The 700th sprayed piece completes the level.
        Play($"enter {tank} Wheat 1");
        Assert.True(On("LevelComplete"));
        Assert.Equal(level, Unlocked);
    }

    [Fact]
    public void Level10HarvestsDropsTheGrainIntoTheTractorAndFinishes()
    {
        // Opening level 10 from the selection saves Truck as 1.
        Level(10, unlocked: 9);
        Assert.Equal(1, PlayerPrefs.GetInt("Truck"));
        // 724 harvested pieces are not enough, and the 725th shows the unload trigger and hides
        // the harvest slider.
        Play("click CutterAnim", "enter ParticleSystemCutter Wheat 724");
        Assert.False(On("Level10trigger"));
        Play("enter ParticleSystemCutter Wheat 1");
        Assert.True(On("Level10trigger"));
        Assert.False(On("Slider[0]"));
        // An enter followed by an exit from the Level10 collider leaves the drop button hidden;
        // only the HarvesterFiller collider shows it.
        Play("enter Level10trigger Level10", "exit Level10trigger Level10");
        Assert.False(On("GrainDropBtn"));
        Play("enter Level10trigger HarvesterFiller");
        Assert.True(On("GrainDropBtn"));
        // While the grain drops, both vehicles are held and the tractor shows its wheat. At 16
        // seconds the tractor is freed and Truck becomes 2.
        Play("click RotateGrainDropper", "wait 15.9");
        AssertDriven("Harvester", false);
        AssertDriven("Tractor", false);
        Assert.True(On("TractorWheat"));
        Play("wait 0.1");
        AssertDriven("Tractor", true);
        Assert.Equal(2, PlayerPrefs.GetInt("Truck"));
        Play("enter LevelCompleteTrig FillTrigger", "wait 2");
        Assert.True(On("LevelComplete"));
        // Completing level 10 leaves the unlocked value at 9.
        Assert.Equal(9, Unlocked);
    }

    [Fact]
    public void PromptsShowForTheirCollidersAndHideAgain()
    {
        Level(1);
        Play("enter ButtonTrigger Harvester");
        Assert.True(On("ThresherBtn"));
        Play("click CutterAnim");
        Assert.False(On("ThresherBtn"));
        // Level begins by clicking Play on the main menu, so the test must return there before
        // opening level 2.
        Play("click MainMenu");
        Level(2);
        // A Front collider shows only the reverse prompt, not the attach button.
        Play("enter Rower2 Front");
        Assert.True(On("ReverseOnly"));
        Assert.False(On("AttachBtn[0]"));
        Play("enter Rower2 Attach");
        Assert.True(On("AttachBtn[0]"));
        // When the tractor leaves, both prompts for the loose rower are hidden.
        Play("exit Rower2 Tractor");
        Assert.False(On("ReverseOnly"));
        Assert.False(On("AttachBtn[0]"));
    }
}

// The start: does the engine's part for this game. It builds the three scenes in code from the
// game's own scripts, as Unity would load them from the scene files (not written here), runs
// frames on the engine stand-in, and turns typed commands into button presses, triggers and waits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

/// <summary>
/// Nothing runs between commands. The engine moves forward only when Run steps frames, so a
/// command's effects, including any coroutines and invokes it starts, appear only after the frames
/// that command runs.
/// </summary>
public class Game
{
    /// <summary>
    /// Seconds per frame, which Engine.Frame scales by Time.timeScale. For example, "wait 1.5" runs
    /// Math.Round(1.5 / 0.02) = 75 frames.
    /// </summary>
    const float FrameTime = 0.02f;

    // Objects that start on: those that the scripts only switch off, the vehicles, the cameras and
    // the objects holding scripts. Every other object starts off.
    static readonly HashSet<string> StartOn = new HashSet<string>
    {
        "MainMenu", "Share", "StartAppBackPlugin", "SoundOff", "LevelSelection", "LevelLocks",
        "Cutter", "ParticleSystemCutter", "LevelCompleteManager", "Tractor", "Harvester", "Camera", "TimeText",
        "Volumeoff", "ArrowIndicator", "Rower2", "SeedLine2", "SeedDrop2", "WaterTank2", "PestTank2", "Lorry2", "Tyre",
    };

    // Array fields, as long as the scripts index them; other arrays are empty.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        ["LevelLocks"] = 10, ["ArrowTriggers"] = 10, ["InstructionPanels"] = 10, ["Arrows"] = 6, ["AttachBtn"] = 6,
        ["EquipmentActivators"] = 6, ["Slider"] = 2, ["anim"] = 3, ["Anim"] = 1,
    };

    // Fields that hold an object named after another script's field.
    static readonly Dictionary<string, string> Shared = new Dictionary<string, string>
    {
        ["LevelCompletePanel"] = "LevelComplete", ["LC"] = "LevelComplete", ["farmIndicator"] = "FarmIndicator",
        ["GrainBtn"] = "GrainDropBtn", ["LevelCompleteTrigger"] = "LevelCompleteTrig", ["target"] = "Tractor",
        ["SetParentTyre"] = "Wheel",
    };

    /// <summary>
    /// Index k links Equipment[k] + "2" with EquipmentActivators[k] and AttachBtn[k], which is why
    /// Lengths gives those two arrays 6 elements.
    /// </summary>
    static readonly string[] Equipment = { "Rower", "SeedLine", "SeedDrop", "WaterTank", "PestTank", "Lorry" };

    /// <summary>
    /// Holds one entry per name for the loaded scene, so every field or call that asks for the same
    /// name gets the same object. This is how scripts come to share objects.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    public Game()
    {
        // The array is the build order, so build index 0 is Main and loads first, with Begin
        // calling Build during that load. Step then runs the first frame, so Start has run before
        // the first command.
        Engine.Begin(new[] { "Main", "LevelSelection", "Level1" }, Build);
        Step();
    }

    /// <summary>The object of the loaded scene that the scene gave this name, or null.</summary>
    public GameObject Find(string name) => named.TryGetValue(name, out var obj) && obj ? obj : null;

    /// <summary>
    /// Engine.Load calls this with its loading flag set, so Wake returns at once. No Awake runs
    /// until the whole scene is built and every field is wired; Load then wakes the roots.
    /// </summary>
    void Build(string scene)
    {
        // The previous scene's objects are destroyed by the load, so their names must not resolve
        // any more.
        named.Clear();
        if (scene == "Main")
        {
            Add<MainMenu>(Obj("MainMenu"));
            Add<Share>(Obj("Share"));
            Add<StartAppBackPlugin>(Obj("StartAppBackPlugin"));
        }
        else if (scene == "LevelSelection") Add<LevelSelection>(Obj("LevelSelection"));
        else Level1();
    }

    /// <summary>
    /// Built for any scene name other than Main and LevelSelection.
    /// </summary>
    void Level1()
    {
        foreach (var vehicle in new[] { Obj("Tractor"), Obj("Harvester") })
        {
            vehicle.AddComponent<RCC_CarControllerV3>().enabled = false;
            vehicle.AddComponent<Rigidbody>().isKinematic = true;
        }
        Obj("Camera").AddComponent<RCC_Camera>();
        Add<Cutter>(Obj("Cutter"));
        // Value resolves the name "Slider[0]" as it would a field's own name, so this script and
        // both tanks share one Slider, while LevelCompleteManager gets Slider[1]. Both start off,
        // since "Slider" is not in StartOn.
        Add<ParticleSystemCutter>(Obj("ParticleSystemCutter"), ("Slider", "Slider[0]"));
        Add<LevelCompleteManager>(Obj("LevelCompleteManager"), ("Slider", "Slider[1]"));
        // These are made with new GameObject rather than Obj, so all 24 share the name FarmShape
        // and none is in named, which means Find cannot return them. They sit under Farms, which
        // starts off.
        for (var k = 0; k < 24; k++)
        {
            var shape = new GameObject("FarmShape");
            shape.transform.SetParent(Obj("Farms").transform);
            shape.AddComponent<BoxCollider>();
            Add<FarmShapes>(shape);
        }
        Add<WheatColorChange>(Obj("PestTank"), ("spraybtn", "PestSprayBtn"), ("Slider", "Slider[0]"));
        Add<WheatColorChange>(Obj("WaterTank"), ("spraybtn", "WaterSprayBtn"), ("Slider", "Slider[0]"));
        foreach (var trigger in new[] { "Level3Trigger", "Level5Trigger", "Level8Trigger", "Level10trigger" })
        {
            // The collider lets a script switch this trigger off. Touch skips a target whose
            // BoxCollider is disabled, but always touches an object that has none.
            Obj(trigger).AddComponent<BoxCollider>();
            Add<OutsideFieldTrigger>(Obj(trigger));
        }
        // Level10trigger now holds two scripts, and a message sent to it reaches both.
        Add<Level10Trig>(Obj("Level10trigger"));
        Add<LevelCompleteTriggers>(Obj("LevelCompleteTrig"));
        // A value that is not a string is set as it is and skips Value.
        Add<ButtonActivator>(Obj("ButtonTrigger"), ("Buttons", new[] { Obj("ThresherBtn"), Obj("PestSprayBtn"), Obj("WaterSprayBtn") }));
        for (var k = 0; k < Equipment.Length; k++)
        {
            // For k = 0 this is Rower2, tagged Rower, a child of EquipmentActivators[0], and wired
            // to AttachBtn[0]. EquipmentActivators is not in StartOn, so the piece stays inactive
            // in the hierarchy until its activator is switched on.
            var piece = Obj(Equipment[k] + "2");
            piece.tag = Equipment[k];
            piece.transform.SetParent(Obj($"EquipmentActivators[{k}]").transform);
            Add<EquipmentAttach>(piece, ("Attach", $"AttachBtn[{k}]"));
        }
        Add<SmoothFollow>(Obj("Camera"));
        Add<ParentTyre>(Obj("Tyre"));
    }

    /// <summary>
    /// Creates each name once. The start state checks only the part before '[': "LevelLocks[3]"
    /// starts on because LevelLocks is listed, while "AttachBtn[2]" starts off.
    /// </summary>
    GameObject Obj(string name)
    {
        if (named.TryGetValue(name, out var obj)) return obj;
        obj = named[name] = new GameObject(name);
        obj.SetActive(StartOn.Contains(name.Split('[')[0]));
        return obj;
    }

    /// <summary>Adds the script and wires each of its fields to the object named after it, or as given.</summary>
    public T Add<T>(GameObject obj, params (string field, object value)[] given) where T : MonoBehaviour
    {
        // Outside a scene build, AddComponent wakes an active object at once, so Awake would run
        // before the fields below are set.
        var script = (T)obj.AddComponent(typeof(T));
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Only public fields and fields marked SerializeField are filled; every other field
            // keeps its initial value.
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
            // A given value wins, then the Shared name, then the field's own name. For example,
            // field "LC" resolves to the object LevelComplete. When nothing is given,
            // FirstOrDefault yields a default tuple whose value is null.
            var value = given.FirstOrDefault(g => g.field == field.Name).value ?? Shared.GetValueOrDefault(field.Name, field.Name);
            value = value is string name ? Value(field.FieldType, name) : value;
            // Value returns null for types it does not build, such as int, float or string, and
            // those fields are left untouched.
            if (value != null) field.SetValue(script, value);
        }
        return script;
    }

    object Value(Type type, string name)
    {
        if (type.IsArray)
        {
            // The length comes from Lengths by this name, or 0 if it is absent, and element k is
            // built recursively under the name name[k]. A GameObject[] field named AttachBtn
            // therefore gets AttachBtn[0] through AttachBtn[5].
            var items = Array.CreateInstance(type.GetElementType(), Lengths.GetValueOrDefault(name));
            for (var k = 0; k < items.Length; k++) items.SetValue(Value(type.GetElementType(), $"{name}[{k}]"), k);
            return items;
        }
        if (type == typeof(GameObject)) return Obj(name);
        // Creates a new Material on each call, named after the field and never shared.
        if (type == typeof(Material)) return new Material { name = name };
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        // Reuses an existing component of that type on the named object, so every script that asks
        // for "Slider[0]" gets the same Slider.
        return Obj(name).GetComponent(type) ?? Obj(name).AddComponent(type);
    }

    /// <summary>Runs one command; what it switched on and off is printed after it.</summary>
    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The snapshot includes inactive objects, so objects the command switches on can be
        // detected.
        var before = Object.FindObjectsOfType<Transform>(true).ToDictionary(t => t.gameObject, t => t.gameObject.activeInHierarchy);
        bool loaded;
        switch (words[0])
        {
            // A missing word throws IndexOutOfRangeException and a bad number throws
            // FormatException; Program reports both as not understood.
            case "click": loaded = Click(words[1], words.Length > 2 ? new object[] { int.Parse(words[2]) } : new object[0]); break;
            case "enter": loaded = Touch(words[1], words[2], "OnTriggerEnter", words.Length > 3 ? int.Parse(words[3]) : 1); break;
            case "exit": loaded = Touch(words[1], words[2], "OnTriggerExit", 1); break;
            // Other keys fall through to the default case. The key is released before the frame
            // and cleared after Update, so GetKeyUp is true during exactly that one frame.
            case "key" when words[1] == "Escape":
                Engine.ReleaseKey(KeyCode.Escape);
                loaded = Step();
                break;
            case "wait":
                loaded = false;
                // Stops early once the game quits, and any scene load during the wait sets loaded.
                for (var f = (int)Math.Round(double.Parse(words[1]) / FrameTime); f > 0 && !Engine.Quitting; f--) loaded |= Step();
                break;
            case "show": Show(); return;
            default: Console.WriteLine("Unknown command: " + line); return;
        }
        // After a scene load, the old objects are destroyed and would all read as switched off, so
        // no list is printed.
        if (loaded) return;
        // A destroyed object counts as off. Each name gets + when switched on and - when switched
        // off.
        var changes = before.Where(b => b.Value != (b.Key && b.Key.activeInHierarchy)).Select(b => (b.Value ? "-" : "+") + b.Key.name);
        if (changes.Any()) Console.WriteLine(string.Join(" ", changes));
    }

    // Runs a frame, and the next one too when a scene was loaded, so that its scripts have started.
    static bool Step()
    {
        var loaded = false;
        while (Engine.Frame(FrameTime)) loaded = true;
        return loaded;
    }

    bool Click(string name, object[] args)
    {
        var parts = name.Split('.');
        foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Only public instance methods declared on the script's own class count, not inherited
            // ones.
            var method = script.GetType().GetMethod(parts[^1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // Scripts come in object creation order, then component order, and only the first
            // match is invoked. Scripts on active objects count even when disabled.
            if (method == null || parts.Length > 1 && script.GetType().Name != parts[0]) continue;
            // DoNotWrapExceptions lets an exception from the script reach Program as itself, not
            // wrapped in a TargetInvocationException.
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            return Step();
        }
        Console.WriteLine("No active script has a button " + name);
        return false;
    }

    // A new collider tagged tag enters or leaves, count times, every active object of that name
    // whose own trigger is on.
    bool Touch(string name, string tag, string message, int count)
    {
        // Finds only active objects, but every one with that name, such as all 24 FarmShape
        // objects.
        var targets = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToList();
        if (targets.Count == 0)
        {
            Console.WriteLine("No active object named " + name);
            return false;
        }
        for (var n = 0; n < count; n++)
        {
            // Each repetition makes a fresh collider object, named and tagged with the tag and
            // given a Renderer.
            var other = new GameObject(tag) { tag = tag };
            other.AddComponent<Renderer>();
            var collider = other.AddComponent<BoxCollider>();
            // Targets are rechecked on each repetition, since a message may switch one off or
            // destroy it. With a count of 3, each remaining target gets three messages, each
            // carrying its own collider.
            foreach (var target in targets.Where(t => t && t.activeInHierarchy && t.GetComponent<BoxCollider>()?.enabled != false))
                target.SendMessage(message, collider);
        }
        return Step();
    }

    static void Show()
    {
        // Keys that were never set read as 0.
        string Pref(string key) => key + " " + PlayerPrefs.GetInt(key);
        Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}, volume {AudioListener.volume}, "
            + string.Join(", ", new[] { "LevelNumber", "LevelUnlocked", "SoundOn", "Truck" }.Select(Pref)));
        // Lists active objects only, each name once, so the 24 FarmShape objects print as one.
        var active = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Distinct();
        Console.WriteLine("Active: " + string.Join(" ", active));
        foreach (var text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
        foreach (var slider in Object.FindObjectsOfType<Slider>()) Console.WriteLine(slider.gameObject.name + ": " + slider.value);
    }
}

// The example plays Unity's part: it builds scene 0, runs the frames with the player's input,
// one line of standard input a frame, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Holds the state the host keeps across frames. Main must have built the scene before Frame runs,
/// because Frame looks up the player at once.
/// </summary>
public static class Example
{
    /// <summary>
    /// The status line checks these names in this order. Find throws if one is missing, so Build
    /// must create each of them.
    /// </summary>
    static readonly string[] screens = { "Main menu", "Options menu", "Instructions menu", "Pause menu", "End screen", "HUD", "Menu camera", "Player" };
    /// <summary>
    /// Objects that have already had Start. A reload builds new instances, which are not in the set
    /// and so get Start again.
    /// </summary>
    static readonly HashSet<GameObject> started = new();

    public static void Main()
    {
        // Set before LoadScene, which passes the scene index to this builder.
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(0);
        // Each line of input is one frame until the input ends, so an empty input only builds the
        // scene.
        for (string line; (line = Console.ReadLine()) != null;)
            Frame(line.Trim());
    }

    /// <summary>
    /// Runs one frame in a fixed order: Start for objects that became active since the last frame,
    /// then the player's command, then Start, Update and OnGUI, and last the status lines read back
    /// from the scene.
    /// </summary>
    public static void Frame(string line)
    {
        Console.WriteLine("> " + line);
        Send("Start");
        // Buttons and axes last one frame, so the previous command's input is cleared before this
        // one's is set.
        Input.buttonsDown.Clear();
        Input.axes.Clear();
        // An empty line gives one empty word, which matches no command, so the frame only
        // advances. A missing or non-numeric argument makes Number throw.
        string[] words = line.Split(' ');
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        var player = Find("Player");
        if (line is "Interact" or "Drop" or "Pause")
            Input.buttonsDown.Add(line);
        else if (words[0] == "Scroll")
            Input.axes["Scroll"] = Number(1);
        else if (words[0] == "turn")
            player.transform.rotation = Quaternion.AngleAxis(Number(1), new Vector3(0, 1, 0)) * player.transform.rotation;
        else if (words[0] == "walk")
        {
            // Moves the player straight to (x, 1, z) with nothing in between, so only colliders
            // near the end point are touched.
            player.transform.position = new Vector3(Number(1), 1, Number(2));
            // Boxes within 0.5 of the new position count as entered. For example, walk 0 -3 puts
            // the player inside the Respawn zone's box at (0, 1, -3).
            foreach (var other in Physics.OverlapSphere(player.transform.position, 0.5f).Where(c => c.gameObject != player))
            {
                // Both sides get the message, each with the other's collider, so scripts on either
                // object can react to the contact.
                player.SendMessage("OnTriggerEnter", other);
                other.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            }
        }
        else if (words[0] == "show")
            foreach (var g in GameObject.all.Where(g => g.name == line[4..].Trim()))
                Console.WriteLine($"{g.name}: active {g.activeInHierarchy}, at {g.transform.position}"
                    + (g.GetComponent<HingeJoint>() is HingeJoint j ? $", limits {j.limits.min}..{j.limits.max}" : "")
                    + (g.GetComponent<Rigidbody>() is Rigidbody r ? $", velocity {r.velocity}" : "")
                    + (g.GetComponent<AudioSource>() is AudioSource a ? $", volume {a.volume:0.000}" : ""));
        else if (line is "ShowMain" or "ShowOptions" or "ShowInstructions" or "Play" or "Reload")
            Find("Menu").SendMessage(line);
        // Cleared so the inventory line appears only if an OnGUI in this frame drew a box.
        GUI.boxText = null;
        // Start is sent again so that objects the command activated get it before their first
        // Update.
        foreach (var message in new[] { "Start", "Update", "OnGUI" })
            Send(message);

        bool mouseLook = Find("Player").GetComponent<RigidbodyFirstPersonController>().mouseLook.lockCursor;
        Console.WriteLine($"time {Time.timeScale}; cursor {Cursor.lockState}, mouse look {(mouseLook ? "locked" : "free")}; shown: "
            + string.Join(", ", screens.Where(s => Find(s).activeInHierarchy)));
        // The crosshair text is flattened onto one line.
        if (Find("HUD").activeInHierarchy)
            Console.WriteLine($"crosshair: {Find("Crosshair").GetComponent<Text>().text.Replace('\n', ' ')}\nmessage: {Find("Message").GetComponent<Text>().text.Trim()}");
        if (GUI.boxText != null)
            Console.WriteLine("inventory: " + GUI.boxText.TrimEnd().Replace("\n", ", "));
    }

    // Start once on each object that has become active, then the message to every active one
    static void Send(string message)
    {
        // A snapshot, so a handler that creates objects or reloads the scene does not change the
        // list being walked.
        foreach (var g in GameObject.all.ToArray())
            if (g.activeInHierarchy && (message != "Start" || started.Add(g)))
                g.SendMessage(message);
    }

    /// <summary>
    /// Returns the first object in creation order; First throws when no object has the name.
    /// </summary>
    static GameObject Find(string name) => GameObject.all.First(g => g.name == name);

    /// <summary>
    /// The scene index is ignored. Creation order matters, because Find returns the first match and
    /// Send visits objects in this order.
    /// </summary>
    static void Build(int scene)
    {
        var menu = Obj("Menu");
        // The player and HUD start inactive, so only the menu side is shown at first.
        var player = Obj("Player", y: 1, tag: "Player", active: false);
        var hud = Obj("HUD", active: false);
        // Each name must match a field of MenuSystem. The camera is passed as its GameObject and
        // the click sounds as AudioSources.
        var menuSystem = Add<MenuSystem>(menu,
            "mainMenu", Obj("Main menu", menu), "optionsMenu", Obj("Options menu", menu, active: false),
            "instructionsMenu", Obj("Instructions menu", menu, active: false), "endScreen", Obj("End screen", menu, active: false),
            "menuCamera", Add<Camera>(Obj("Menu camera")).gameObject, "player", player, "HUD", hud,
            "high", Add<AudioSource>(Obj("Click high")), "low", Add<AudioSource>(Obj("Click low")));

        Add<Collider>(player, "size", new Vector3(1, 2, 1));
        player.AddComponent<Respawn>();
        // The player camera sits 0.6 above the player's y of 1, at 1.6, the same height where At
        // places items and targets.
        Add<WorldInteractions>(player, "cam", Add<Camera>(Obj("Player camera", player, y: 0.6f)), "pickupRange", 2f,
            "crosshair", Add<Text>(Obj("Crosshair", hud)), "message", Add<Text>(Obj("Message", hud)));
        Add<Pause>(Obj("Pause"), "pauseMenu", Obj("Pause menu", active: false),
            "playerControls", player.AddComponent<RigidbodyFirstPersonController>());

        // in a row along x, at eye height in front of where the player stands
        foreach (var (name, x) in new[] { ("crowbar", 0), ("keycard", 2), ("ladder", 4) })
            At(name, x, "Item").AddComponent<Collider>().gameObject.AddComponent<AudioSource>();
        // The door is untagged, so Interactable adds no collider to it; its only colliders are on
        // its hinges.
        Hinges(Interactable<DoorInteractions>(At("Door", 6), "It is stuck fast", "crowbar"));
        Hinges(Interactable<ShopDoorInteractions>(At("Shop door", 8), "It needs a keycard", "keycard"));
        // Tagged Interactable, so the crate gets a collider of its own.
        var crate = Interactable<CrateInteractions>(At("Crate", 10, "Interactable"), "Too high to climb", "ladder");
        crate.GetComponent<CrateInteractions>().ladder = Obj("Placed ladder", crate, y: 1, active: false);
        Interactable<BarrierInteractions>(At("Barrier", 12, "Interactable"), "No way past this");

        // The respawn zone's unit box spans z -3.5 to -2.5, behind the start point.
        Obj("Respawn zone", y: 1, z: -3, tag: "Respawn").AddComponent<Collider>();
        // Win's box around (14, 1, 0) is reached by walk 14 0.
        Add<Win>(Obj("Win", x: 14, y: 1).AddComponent<Collider>().gameObject, "menu", menuSystem);
        Add<Wind>(Obj("Wind").AddComponent<AudioSource>().gameObject, "globalVolume", 0.5f);
        Add<Weather>(Obj("Weather"), "player", player.transform);
    }

    /// <summary>
    /// The parent is set before the local position, which is taken relative to that parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Stands at eye height, 1.5 ahead of a player at the same x.
    /// </summary>
    static GameObject At(string name, float x, string tag = "Untagged") => Obj(name, x: x, y: 1.6f, z: 1.5f, tag: tag);

    // sets the fields, private ones too, as Unity's serializer does
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }

    /// <summary>
    /// Every target gets a sound and a child voiceover source; only targets tagged Interactable get
    /// a collider of their own.
    /// </summary>
    static GameObject Interactable<T>(GameObject g, string message, params string[] items) where T : Interactable, new()
    {
        g.AddComponent<AudioSource>();
        if (g.CompareTag("Interactable"))
            g.AddComponent<Collider>();
        Add<T>(g, "displayName", g.name, "message", message, "items", items.ToList(),
            "voiceover", Add<AudioSource>(Obj(g.name + " voiceover", g)));
        return g;
    }

    /// <summary>
    /// Two hinges sit 0.25 to either side of the door, each with a collider, joint and body. Each
    /// joint's limits start at 0..0.
    /// </summary>
    static void Hinges(GameObject door)
    {
        foreach (float side in new[] { -0.25f, 0.25f })
            Obj(door.name + " hinge", door, x: side, tag: "Interactable").AddComponent<Collider>()
                .gameObject.AddComponent<HingeJoint>().gameObject.AddComponent<Rigidbody>();
    }
}

// Does the engine's part for the game's scripts: builds the scene, feeds the player's input typed one
// command a line, and runs the frames.
using System;
using System.Globalization;
using UnityEngine;

// Scene.Build first clears the engine's static state, so the loop drives a fresh scene.
var scene = Scene.Build();
var lion = scene.audio.transform;
string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so runs of spaces are harmless and a blank line is skipped.
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0)
        continue;
    // A missing argument throws IndexOutOfRangeException and a bad number FormatException; both
    // are printed below and the status line still follows.
    try
    {
        switch (w[0])
        {
            case "stick": scene.controls.Move(new Vector2(Number(w[1]), Number(w[2]))); break;
            case "release": scene.controls.MoveEnd(); break;
            // The axis keeps its value until another key command sets it, so the input holds
            // across later waits.
            case "key": Input.SetAxis(w[1], Number(w[2])); break;
            case "attack": scene.controls.Attack_2(null); break;
            case "attack-up": scene.controls.Attack_2_done(null); break;
            case "jump-up": scene.controls.JumpInputDone(null); break;
            case "earn": scene.controls.updateRace(); break;
            case "sprint": scene.controls.Race1(); break;
            case "next": scene.views.next(); break;
            case "prev": scene.views.prev(); break;
            case "croco1": scene.views.croco_p(); break;
            case "croco2": scene.views.croco(); break;
            case "timeline": scene.audio.playSoundByTimeLine(); break;
            // Only wait moves time: S / 0.02 frames, rounded, so wait 1 runs 50 frames; every
            // other command acts at once with no frame passing.
            case "wait": Engine.Run(Number(w[1])); break;
            default:
                Console.WriteLine("commands: stick X Y, release, key Vertical|Horizontal|Jump VALUE, attack, attack-up, jump-up, "
                    + "earn, sprint, next, prev, croco1, croco2, timeline, wait S");
                // An unknown command prints the help and skips the status line.
                continue;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
    var source = scene.audio.lionAudioSource;
    // Prey are counted through Object's bool conversion, which is false for a destroyed object, so
    // a caught prey drops the count.
    Console.WriteLine($"t={Time.time:F2} lion {lion.position} facing {lion.forward} anim {lion.GetComponent<Animation>().current ?? "-"} "
        + $"sound {source?.clip?.name ?? "-"}{(source?.isPlaying == true ? " playing" : "")} "
        + $"camera {scene.camera.position} prey {Array.FindAll(scene.prey, p => p).Length}");
}

// The invariant culture makes a dot the decimal mark whatever the machine's locale.
static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

// The scene, built in code; the tests reuse it.
public class Scene
{
    public LionControll controls;
    public lionAudioControl audio;
    public GameObject[] prey;
    public croco1 views;
    public Transform camera;

    public static Scene Build()
    {
        // NewScene clears the objects, coroutines, input axes and frame count, so every Build
        // starts empty.
        Engine.NewScene();
        // The ground sits on layer 8 at the origin; with the mask 1 << 8 (256) set below, the
        // raycast treats it as flat ground at height 0.
        new GameObject("Ground").layer = 8;
        var lion = new GameObject("Lion");
        lion.AddComponent<Rigidbody>();
        lion.AddComponent<Animation>();
        lion.AddComponent<Lion>();
        var scene = new Scene { audio = lion.AddComponent<lionAudioControl>() };
        scene.audio.lionSound_1 = new AudioClip("roar");
        scene.audio.lionSound_2 = new AudioClip("run");

        var controls = new GameObject("Controls");
        // Parenting the controls to the lion makes them move with it, and GetComponentInParent
        // from them reaches the lion's components.
        controls.transform.parent = lion.transform;
        scene.controls = controls.AddComponent<LionControll>();
        scene.controls.moveSetting.ground = 1 << 8;
        var game = controls.AddComponent<GamePlay>();
        game.PlayerVehicle = lion;
        // The prey stand 4, 15 and 30 units from the lion's start at the origin; within
        // Lion.attack's reach of 6, only the deer can be caught without moving.
        game.parkingArea = scene.prey = new[] { Place("Deer", 0, 0, 4), Place("Pig", 0, 0, 15), Place("Dog", 30, 0, 0) };

        scene.views = new GameObject("Views").AddComponent<croco1>();
        scene.views.targetCam = new[] { Place("Mount 0", 0, 3, -8).transform, Place("Mount 1", 8, 3, 0).transform, Place("Mount 2", 0, 10, 0).transform };
        Place("Crocodile 1", -10, 0, 10).tag = "1";
        Place("Crocodile 2", 10, 0, 20).tag = "2";

        var camera = Place("Main Camera", 0, 3, -8);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Flying_Camera>();
        scene.camera = camera.transform;
        return scene;
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }
}

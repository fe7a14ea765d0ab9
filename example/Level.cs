/*
 * Builds the playable level in code and drives it frame by frame for the example and the tests.
 * The constructor wipes the host's static scene and input, registers Build as the only scene and
 * calls it once. A LoadScene(0) later in a frame therefore calls Build again, and every public
 * field is reassigned to the fresh objects. Thing and Magic make the circle-collider objects the
 * level is made of, with Magic adding the Animator whose bools selection and the editor set.
 * Point, Click and Open turn a world point into the screen pixels that Camera.ScreenToWorldPoint
 * turns back, then run frames so the scripts react.
 */
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// What the level's scene would hold, built in code and registered with the host as scene 0, with the
// host's calls that the example and the tests share: run frames, move the mouse, click.
public class Level
{
    /// <summary>
    /// Public so callers can reach the current objects; after a restart these fields hold the
    /// rebuilt objects, not the ones a caller read before.
    /// </summary>
    public GameObject camera, player, crate, sizeBlock, platform, lift, block, spikes, varEditorConteiner, exitButton;
    public drawline line, line2;
    public gameController controller;

    public Level()
    {
        // Host.Clear must come first: the scene list, held keys and the pending scene load are
        // static and would otherwise carry over from an earlier Level, as each test builds a new
        // one.
        Host.Clear();
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(Build);
        Build();
    }

    void Build()
    {
        // The tag lets Camera.main find this camera, which Point and the screen-to-world
        // conversion go through.
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CinemachineVirtualCamera>();

        player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        var walk = player.AddComponent<moviment>();
        walk.speed = 5;
        walk.anim = player.AddComponent<Animator>();
        player.AddComponent<Squash>();
        player.AddComponent<power>().detectionRadius = 0.5f;
        // The Player tag sits on this child collider, not on the player object, which has no
        // collider of its own; it is built at (0, 0) while the player is at the origin, so it
        // stays on the player's centre after SetParent.
        GameObject feet = Thing("Player collider", 0, 0);
        feet.tag = "Player";
        feet.transform.SetParent(player.transform);

        crate = Magic("crate", -2, 3);
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<peso>();
        sizeBlock = Magic("size block", 0, 3);
        sizeBlock.AddComponent<size>();
        platform = Magic("platform", 5, 0);
        // The platform and the spikes are the only trigger colliders built here, and the physics
        // step reports a touching pair only when one of the two is a trigger, so contact messages
        // start from these two.
        platform.GetComponent<Collider2D>().isTrigger = true;
        platform.AddComponent<posX>().lerp = 2;
        lift = Magic("lift", 2, 3);
        lift.AddComponent<posY>().lerp = 2;
        block = Magic("position block", 4, 3);
        var both = block.AddComponent<position>();
        both.X = both.Y = true;
        both.lerp = 2;
        spikes = Thing("spikes", 9, 0);
        spikes.GetComponent<Collider2D>().isTrigger = true;
        spikes.AddComponent<death>();

        // The editor row is built once as a template: Host.Prefab takes it out of the scene, so
        // its folow and varEditorUI get no Start or Update, and a copy made with
        // Object.Instantiate has label and number re-pointed to the copy's own children.
        var row = new GameObject("varEditor");
        row.AddComponent<folow>();
        var ui = row.AddComponent<varEditorUI>();
        ui.label = Child(row, "label").AddComponent<TextMeshProUGUI>();
        ui.number = Child(row, "number").AddComponent<TextMeshProUGUI>();
        controller = new GameObject("gameController").AddComponent<gameController>();
        controller.player = player;
        controller.varEditorPref = Host.Prefab(row);
        controller.varEditorConteiner = varEditorConteiner = new GameObject("varEditorConteiner");
        controller.exitButton = exitButton = new GameObject("exitButton");
        exitButton.SetActive(false);

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();
        // The card template is also out of the scene, and both lines share it.
        GameObject card = Host.Prefab(new GameObject("card"));
        line = new GameObject("line").AddComponent<drawline>();
        line2 = new GameObject("line 2").AddComponent<drawline>();
        line.card = line2.card = card;
        line.cor = line2.cor = new Gradient();
    }

    static GameObject Thing(string name, float x, float y)
    {
        var thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y);
        thing.AddComponent<CircleCollider2D>();
        return thing;
    }

    static GameObject Magic(string name, float x, float y)
    {
        GameObject thing = Thing(name, x, y);
        thing.AddComponent<Animator>();
        return thing;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Each Host.Frame advances 0.02 seconds by default, so 50 frames are one second of game time.
    /// </summary>
    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    /// <summary>
    /// The key counts as pressed down only in the first of the frames, because Input.EndFrame
    /// clears that after each frame; it stays held through all of them and is released after the
    /// last.
    /// </summary>
    public void Hold(KeyCode key, int frames)
    {
        Input.Press(key);
        Frames(frames);
        Input.Release(key);
    }

    // The mouse over a world point, through the main camera.
    public void Point(Vector2 world)
    {
        Vector3 cam = Camera.main.transform.position;
        // Inverse of Camera.ScreenToWorldPoint: 960 and 540 are the screen centre, at 100 pixels a
        // unit. With the camera at (0, 0), the crate at (-2, 3) gives the pixel (760, 840). The
        // mouse z stays 0.
        Input.mousePosition = new Vector3(960 + 100 * (world.x - cam.x), 540 + 100 * (world.y - cam.y));
    }

    public void Click() => Hold(KeyCode.Mouse0, 1);

    // Hover an object, click it and let the editor's rows come up.
    public varEditorUI[] Open(GameObject thing)
    {
        Point(thing.transform.position);
        // The pointer rests one frame before the click so hover runs first, and one more frame
        // runs after the click before the rows are read.
        Frames(1);
        Click();
        Frames(1);
        return Rows();
    }

    /// <summary>
    /// Read straight from the container's children in order; an entry is null for a child without a
    /// varEditorUI.
    /// </summary>
    public varEditorUI[] Rows() => Enumerable.Range(0, varEditorConteiner.transform.childCount)
        .Select(i => varEditorConteiner.transform.GetChild(i).GetComponent<varEditorUI>()).ToArray();

    // The exit button's call and the animation event's.
    public void Exit()
    {
        controller.exitEdit();
        controller.disableMagic();
        // The frame lets the scripts react to the closed editor before the caller looks.
        Frames(1);
    }
}

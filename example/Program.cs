// The host's part: builds the level as its scene would, runs frames with scripted input, calls what
// Unity's UI buttons, animation events and EventSystem would, and prints what changed.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

// Building the level resets the host. The first of the two frames runs every script's Start and
// then its Update, and the second runs a full frame with everything started.
var level = new Level();
level.Frames(2);

void Say(string text) => Console.WriteLine(text);
// Riding names the object of the player's parent transform, or nothing when it has none.
void ShowPlayer(string step) => Say($"{step}: player at {level.player.transform.position}, facing {level.player.transform.localEulerAngles.y}, "
    + $"playing {level.player.GetComponent<Animator>().state}, scale {level.player.transform.localScale}, riding {level.player.transform.parent?.gameObject.name ?? "nothing"}");
void ShowEditor()
{
    foreach (varEditorUI row in level.Rows())
        Say($"  row \"{row.label.text}\" shows {row.number.text} at {row.transform.position}");
    Say($"  camera at {level.camera.transform.position}, player can interact: {level.controller.playerCanInteract}");
}
// Reports every 15 frames, so the count is rounded up to a multiple of 15: 45 gives 3 lines, 60
// gives 4 and 120 gives 8.
void Watch(GameObject thing, int frames)
{
    for (int i = 0; i < frames; i += 15)
    {
        level.Frames(15);
        Say($"  {thing.name} at {thing.transform.position}, scale {thing.transform.localScale}");
    }
}
// One frame runs after each press, so the script applies the new value before the next one.
void Press(varEditorUI row, params int[] steps)
{
    foreach (int step in steps)
    {
        row.changeValue(step);
        level.Frames(1);
    }
}
// Opens the object's editor, presses + or - (step) on rows, watches the object move, exits.
void Edit(string title, GameObject thing, params (int row, int step)[] presses)
{
    Say(title);
    varEditorUI[] rows = level.Open(thing);
    ShowEditor();
    // Row indices follow the editor's order; for the position block, 0 is Y and 1 is X, as the
    // tests read them.
    foreach (var (row, step) in presses)
        Press(rows[row], step);
    Watch(thing, 45);
    level.Exit();
}

void Walk(KeyCode key)
{
    Input.Press(key);
    level.Frames(1);
    ShowPlayer($"{key} goes down");
    level.Frames(19);
    ShowPlayer($"{key} held");
    Input.Release(key);
}

Say("-- walking");
Walk(KeyCode.D);
Walk(KeyCode.A);
level.Frames(1);
ShowPlayer("keys up");

Say("-- the crate's weight");
var crate = level.crate.GetComponent<Animator>();
// One frame with the pointer on the crate sets its selected bool before the click.
level.Point(level.crate.transform.position);
level.Frames(1);
Say($"mouse over the crate: selected {crate.GetBool("selected")}");
level.Click();
level.Frames(1);
Say($"click: magic {crate.GetBool("magic")}");
ShowEditor();
varEditorUI[] rows = level.Rows();
// The crate's mass starts at 1: + gives 2, then - gives 1 and 0, and the last - goes below zero
// and wraps to the top of the range.
foreach (int step in new[] { 1, -1, -1, -1 })
{
    Press(rows[0], step);
    level.Frames(1);
    Say($"{(step > 0 ? "+" : "-")}: the row shows {rows[0].number.text}, mass {level.crate.GetComponent<Rigidbody2D>().mass}");
}
level.Exit();
Say($"exit: {level.Rows().Length} rows, exit button shown {level.exitButton.activeSelf}, magic {crate.GetBool("magic")}");
ShowEditor();
// A point with no object under it, below the level.
level.Point(new Vector2(0, -3));
level.Frames(1);
level.Click();
level.Frames(1);
Say($"click on nothing: {level.Rows().Length} rows");

Say("-- size");
rows = level.Open(level.sizeBlock);
ShowEditor();
// Two + steps first; the four later ones push the value past its maximum.
Press(rows[0], 1, 1);
Watch(level.sizeBlock, 60);
Press(rows[0], 1, 1, 1, 1);
Say($"above max: the row shows {rows[0].number.text}, scale {level.sizeBlock.transform.localScale}");
Watch(level.sizeBlock, 60);
level.Exit();

Edit("-- the lift's Y", level.lift, (0, 1));
Edit("-- the position block's X and Y", level.block, (1, 1), (0, -1));

Say("-- the platform's X");
// 50 frames of D carry the player from the origin onto the platform at x 5.
level.Hold(KeyCode.D, 50);
ShowPlayer("walked onto the platform");
rows = level.Open(level.platform);
Press(rows[0], 1, 1);
Watch(level.platform, 60);
ShowPlayer("carried");
level.Exit();
level.Hold(KeyCode.A, 30);
ShowPlayer("walked off");
rows = level.Open(level.platform);
// Four steps take the platform from x 5 to 9, where the spikes are.
Press(rows[0], 1, 1, 1, 1);
Watch(level.platform, 120);
level.Exit();
ShowPlayer("the platform went through the spikes");

Say("-- the spikes");
gameController before = level.controller;
GameObject old = level.player;
Input.Press(KeyCode.D);
// Build reassigns level.player when the restart happens, so the loop ends on the frame after
// death; the cap of 200 ends it if the player never reaches the spikes.
for (int i = 0; i < 200 && level.player == old; i++)
    level.Frames(1);
Input.Release(KeyCode.D);
level.Frames(1);
ShowPlayer("walked into the spikes, the level starts again");
// The static controller must be the one of the rebuilt scene, not the one from before the restart.
Say($"a fresh controller: {gameController.controller != before && gameController.controller == level.controller}");

Say("-- drawing lines");
// Positions in screen pixels, as the pointer events carry them.
PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
void ShowLine(drawline line)
{
    GameObject drawn = line.gameObject;
    var points = drawn.GetComponent<LineRenderer>();
    Say($"  {drawn.name}: line from {points.GetPosition(0)} to {points.GetPosition(1)}, card at {drawn.transform.GetChild(0).position}, "
        + $"drawline {(drawn.GetComponent<drawline>() == null ? "gone" : "still there")}");
}
drawline first = level.line, second = level.line2;
// Each handler is called directly, in the order an EventSystem would deliver them: down, drag, up.
first.OnPointerDown(At(1000, 600));
first.OnDrag(At(1100, 650));
Say($"  dragging: line from {first.GetComponent<LineRenderer>().GetPosition(0)} to {first.GetComponent<LineRenderer>().GetPosition(1)}");
first.OnPointerUp(At(1200, 700));
ShowLine(first);
second.OnPointerDown(At(500, 300));
second.OnPointerUp(At(700, 200));
ShowLine(second);

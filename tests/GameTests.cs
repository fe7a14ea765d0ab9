/*
 * Checks the level's scripts one behaviour at a time, through the same Level helpers as the
 * example. xUnit makes a new GameTests for each test, so every test gets a freshly built level
 * that has already run two frames. No state carries over once Host.Clear has run. Times are
 * counted in frames of 0.02 seconds, so a speed of 5 moves 0.1 units a frame. Positions are
 * compared in world units, and the camera maps 100 pixels to a unit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine's scene and input are static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Level level = new Level();

    /// <summary>
    /// In the first of the two frames each script runs Start and then Update, and the second is a
    /// full frame, so every test starts from a settled level.
    /// </summary>
    public GameTests() => level.Frames(2);

    Vector3 Player => level.player.transform.position;
    string Playing => level.player.GetComponent<Animator>().state;
    Vector3 Camera => level.camera.transform.position;

    /// <summary>
    /// Equal to two decimal places, for values built up from float steps.
    /// </summary>
    static void Near(float expected, float actual) => Assert.Equal(expected, actual, 2);

    [Fact]
    public void Moviment_turns_at_once_walks_after_the_delay_and_stands_idle()
    {
        Input.Press(KeyCode.A);
        // After 4 frames with A held, the player already faces left (180 degrees) but has not
        // moved; by frame 10 it walks at 5 × 0.02 = 0.1 units a frame to the left.
        level.Frames(4);
        Assert.Equal(180, level.player.transform.localEulerAngles.y);
        Assert.Equal(0, Player.x);
        level.Frames(6);
        float x = Player.x;
        level.Frames(1);
        Near(-0.1f, Player.x - x);
        Assert.Equal("run", Playing);
        Input.Release(KeyCode.A);
        level.Frames(1);
        Assert.Equal("idle", Playing);
        x = Player.x;
        // Holding W for 20 frames must leave x where it was.
        level.Hold(KeyCode.W, 20);
        Assert.Equal(x, Player.x);
    }

    [Fact]
    public void Squash_stretches_along_the_motion_and_eases_back()
    {
        level.Hold(KeyCode.D, 20);
        Vector3 scale = level.player.transform.localScale;
        Assert.True(scale.x > 1 && scale.y < 1);
        level.Frames(150);
        Near(1, level.player.transform.localScale.x);
        Near(1, level.player.transform.localScale.y);
    }

    [Fact]
    public void Folow_keeps_above_its_target()
    {
        var widget = new GameObject("widget").AddComponent<folow>();
        widget.target = level.crate.transform;
        widget.biasX = 2;
        level.crate.transform.position = new Vector3(-3, 4);
        level.Frames(1);
        // The expected point is the target plus biasX on x and 6 on y: (-3 + 2, 4 + 6) = (-1, 10).
        Assert.Equal(new Vector3(-1, 10), widget.transform.position);
    }

    [Fact]
    public void EditableObj_keeps_parallel_lists_and_flags_slots()
    {
        var obj = level.crate.GetComponent<editableObj>();
        Assert.Equal("magicObj", level.crate.tag);
        // The crate already holds one variable, peso, at 1; the added one goes second, and vars,
        // valors and status stay index-aligned.
        Assert.Equal(2, obj.addVar("extra", 7));
        obj.setValor(1, 9);
        Assert.Equal(9, obj.getValor(1));
        Assert.Equal(new[] { "peso", "extra" }, obj.vars);
        Assert.Equal(new[] { 1, 9 }, obj.valors);
        var weight = level.crate.GetComponent<peso>();
        // Disabling the peso script flips its slot in status to false, and enabling it sets the
        // slot back; the extra slot, which has no script, stays true.
        weight.enabled = false;
        Assert.Equal(new[] { false, true }, obj.status);
        weight.enabled = true;
        Assert.True(obj.status[0]);
    }

    [Fact]
    public void Hover_sets_and_clears_selected()
    {
        var anim = level.crate.GetComponent<Animator>();
        level.Point(level.crate.transform.position);
        level.Frames(1);
        Assert.True(anim.GetBool("selected"));
        var other = level.sizeBlock.GetComponent<Animator>();
        level.Point(level.sizeBlock.transform.position);
        level.Frames(1);
        Assert.False(anim.GetBool("selected"));
        Assert.True(other.GetBool("selected"));
        // Moving onto the player, which is not a magic object, clears the size block's selected.
        level.Point(Player);
        level.Frames(1);
        Assert.False(other.GetBool("selected"));
        level.Point(new Vector2(0, -3));
        level.Frames(1);
        Assert.False(anim.GetBool("selected"));
    }

    [Fact]
    public void A_click_opens_a_row_per_variable_of_one_magic_object()
    {
        // Clicking where nothing is opens no rows and leaves the player free to interact.
        level.Point(new Vector2(0, -3));
        level.Click();
        level.Frames(1);
        Assert.Empty(level.Rows());
        Assert.True(level.controller.playerCanInteract);

        // Clicked in the frame the pointer comes, between the crate and the size block.
        level.Point(new Vector2(-1, 3));
        level.Click();
        Assert.Single(level.Rows());
        Assert.True(level.crate.GetComponent<Animator>().GetBool("magic"));
        Assert.False(level.sizeBlock.GetComponent<Animator>().GetBool("magic"));
        level.Exit();

        varEditorUI[] rows = level.Open(level.block);
        // Rows are listed Y first, and each shows its value as two digits. They stack 6 and 11
        // units above the block at (4, 3), and the camera moves onto the block, keeping its z of
        // -10.
        Assert.Equal(new[] { "posição Y", "posição X" }, rows.Select(r => r.label.text));
        Assert.Equal(new[] { "00", "00" }, rows.Select(r => r.number.text));
        Assert.Equal(new Vector3(4, 9), rows[0].transform.position);
        Assert.Equal(new Vector3(4, 14), rows[1].transform.position);
        Assert.Equal(new Vector3(4, 3, -10), Camera);
        Assert.False(level.controller.playerCanInteract);
        Assert.True(level.exitButton.activeSelf);
        Assert.True(level.block.GetComponent<Animator>().GetBool("magic"));
    }

    [Fact]
    public void ChangeValue_sets_the_value_and_the_mass()
    {
        varEditorUI row = level.Open(level.crate)[0];
        row.changeValue(1);
        level.Frames(1);
        Assert.Equal("02", row.number.text);
        Assert.Equal(2, level.crate.GetComponent<editableObj>().getValor(0));
        Assert.Equal(2, level.crate.GetComponent<Rigidbody2D>().mass);
    }

    [Fact]
    public void Peso_wraps_below_zero_to_max_and_above_max_to_min()
    {
        varEditorUI row = level.Open(level.crate)[0];
        var rig = level.crate.GetComponent<Rigidbody2D>();
        // From 1, -2 gives -1, which is below zero and wraps to 100. From 100, +1 gives 101, which
        // is above the maximum and wraps to 0. Two frames follow each change so the script can
        // apply the value to the mass.
        row.changeValue(-2);
        level.Frames(2);
        Assert.Equal(100, rig.mass);
        row.changeValue(1);
        level.Frames(2);
        Assert.Equal(0, rig.mass);
    }

    [Fact]
    public void Exit_gives_the_camera_and_interaction_back()
    {
        level.Open(level.crate);
        level.Exit();
        Assert.Empty(level.Rows());
        Assert.False(level.exitButton.activeSelf);
        Assert.True(level.controller.playerCanInteract);
        Assert.False(level.crate.GetComponent<Animator>().GetBool("magic"));
        // After Exit the camera is back on the player's x and y.
        Assert.Equal(new Vector3(Player.x, Player.y, -10), Camera);
    }

    [Fact]
    public void The_camera_follows_the_player()
    {
        // 20 frames of D, less the start delay, carry the player past x 1.
        level.Hold(KeyCode.D, 20);
        Assert.True(Player.x > 1);
        Assert.Equal(new Vector3(Player.x, Player.y, -10), Camera);
    }

    [Fact]
    public void Size_eases_to_half_a_unit_a_step()
    {
        varEditorUI row = level.Open(level.sizeBlock)[0];
        // Two steps from 0, each adding half a unit to a scale of 1, so value 2 eases to (2, 2)
        // within 60 frames; == compares within 1e-5.
        row.changeValue(1);
        row.changeValue(1);
        level.Frames(60);
        Assert.True(level.sizeBlock.transform.localScale == new Vector3(2, 2));
    }

    [Fact]
    public void Size_holds_below_min_and_wraps_above_max()
    {
        varEditorUI row = level.Open(level.sizeBlock)[0];
        var obj = level.sizeBlock.GetComponent<editableObj>();
        // From 0, -2 would give -2 and is held at -1; +7 then gives 6, past the maximum, which
        // wraps to -1. The scale eases to 1 + (-1 × 0.5) = 0.5.
        row.changeValue(-2);
        level.Frames(1);
        Assert.Equal(-1, obj.getValor(0));
        row.changeValue(7);
        level.Frames(1);
        Assert.Equal(-1, obj.getValor(0));
        Assert.Equal(new Vector3(1, 1, 0), level.sizeBlock.transform.localScale);
        level.Frames(60);
        Assert.True(level.sizeBlock.transform.localScale == new Vector3(0.5f, 0.5f));
    }

    [Fact]
    public void PosX_glides_to_its_start_plus_the_value()
    {
        varEditorUI row = level.Open(level.platform)[0];
        // +2 from the start at x 5: the platform is partway after 10 frames and at 7 after 60; +5
        // more takes it to 12 within 130 more frames.
        row.changeValue(2);
        level.Frames(10);
        Assert.InRange(level.platform.transform.position.x, 5.1f, 6.9f);
        level.Frames(50);
        Assert.True(level.platform.transform.position == new Vector3(7, 0));
        row.changeValue(5);
        level.Frames(130);
        Assert.True(level.platform.transform.position == new Vector3(12, 0));
    }

    [Fact]
    public void PosY_moves_to_its_base_point_plus_the_value()
    {
        // Value 1 puts the lift half a unit above its start, so (2, 3) becomes (2, 3.5).
        level.Open(level.lift)[0].changeValue(1);
        level.Frames(60);
        Assert.Equal(new Vector3(2, 3.5f), level.lift.transform.position);
    }

    [Fact]
    public void Position_moves_on_both_axes()
    {
        varEditorUI[] rows = level.Open(level.block);
        // Row 1 is X and row 0 is Y: (4, 3) goes to (5, 2). The values X 5 and Y 2 then take the
        // block to (9, 5).
        rows[1].changeValue(1);
        rows[0].changeValue(-1);
        level.Frames(60);
        Assert.Equal(new Vector3(5, 2), level.block.transform.position);
        rows[1].changeValue(4);
        rows[0].changeValue(3);
        level.Frames(130);
        Assert.Equal(new Vector3(9, 5), level.block.transform.position);
    }

    [Fact]
    public void Death_restarts_the_level_only_for_the_player()
    {
        GameObject player = level.player;
        gameController controller = level.controller;
        // A crate on the spikes must not restart the level.
        level.crate.transform.position = level.spikes.transform.position;
        level.Frames(1);
        Assert.Same(player, level.player);
        // Half a unit apart, the two circles of radius 0.5 overlap. Within the two frames the
        // touch restarts the scene, and Build puts a new player at the origin into level.player.
        level.spikes.transform.position = Player + new Vector3(0.5f, 0);
        level.Frames(2);
        Assert.NotSame(player, level.player);
        Assert.Equal(Vector3.zero, Player);
        Assert.Same(level.controller, gameController.controller);
        Assert.NotSame(controller, gameController.controller);
    }

    [Fact]
    public void PosX_carries_the_player_while_on_it()
    {
        // After 50 frames of D the player is parented to the platform, so it keeps its offset and
        // moves the same 2 units.
        level.Hold(KeyCode.D, 50);
        Assert.Same(level.platform.transform, level.player.transform.parent);
        float x = Player.x;
        level.Open(level.platform)[0].changeValue(2);
        level.Frames(60);
        Near(x + 2, Player.x);
        // The crate touching the platform and then leaving it must not unparent the player.
        level.crate.transform.position = level.platform.transform.position;
        level.Frames(1);
        level.crate.transform.position = new Vector3(-2, 3);
        level.Frames(1);
        Assert.Same(level.platform.transform, level.player.transform.parent);
        level.Exit();
        // Walking left for 30 frames takes the player off the platform and drops the parent.
        level.Hold(KeyCode.A, 30);
        Assert.Null(level.player.transform.parent);
    }

    [Fact]
    public void Drawline_follows_the_pointer_and_drops_a_card()
    {
        GameObject drawn = level.line.gameObject;
        var points = drawn.GetComponent<LineRenderer>();
        // The camera is on the player at the origin, so the pixel (1060, 640) is the world point
        // (1, 1), (1160, 540) is (2, 0) and (760, 440) is (-2, -1).
        level.line.OnPointerDown(new PointerEventData { position = new Vector2(1060, 640) });
        level.line.OnDrag(new PointerEventData { position = new Vector2(1160, 540) });
        Assert.Equal(new Vector3(1, 1), points.GetPosition(0));
        Assert.Equal(new Vector3(2, 0), points.GetPosition(1));
        level.line.OnPointerUp(new PointerEventData { position = new Vector2(760, 440) });
        Assert.Equal(new Vector3(-2, -1), points.GetPosition(1));
        // On release, the line's end and the card both settle on the release point, and the
        // drawline script has removed itself.
        Assert.Equal(new Vector3(-2, -1), drawn.transform.GetChild(0).position);
        Assert.Null(drawn.GetComponent<drawline>());
    }
}

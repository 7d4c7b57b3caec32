/*
 * Checks movement and camera end to end by feeding Scene.Step input lines and reading back
 * positions, movement state, scale, step offset and logged output, mostly within tolerances.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one after another over the engine stand-in's static state; each
// starts on a freshly loaded scene.
public class JobTests
{
    Scene scene = Scene.Load();

    /// <summary>
    /// Repeats one input line for the given number of 0.02 s frames and returns the player's
    /// position after the last one.
    /// </summary>
    Vector3 Run(string line, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            scene.Step(line);
        }
        return scene.player.transform.position;
    }

    static void Near(float expected, float actual, float tolerance = 0.05f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraNoFurtherThanStraightUp()
    {
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Run("Mouse X=-9, Mouse Y=20", 1);
        Near(1, scene.camera.transform.forward.y);
        // 50 frames make one second, so at walking speed 8 the turned body should end near x -8.
        Near(-8, Run("Vertical=1", 50).x, 0.1f);
    }

    [Fact]
    public void WalksAtEightSprintsCappedAtTenAndLogsEachStep()
    {
        Run("", 2);
        Near(8, Run("Vertical=1", 50).z, 0.1f);
        Assert.Equal(Move.MovementState.walking, scene.move.state);
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // 25 frames make half a second, and going from z 8 to z 13 is 10 per second.
        Near(13, Run("Vertical=1, Sprint", 25).z, 0.1f);
        Assert.Equal(Move.MovementState.sprinting, scene.move.state);
        Near(0.2f, float.Parse(log.ToString().Trim().Split('\n')[^1]), 0.001f);
    }

    [Fact]
    public void CrouchHalvesSpeedAndScaleUntilLetGo()
    {
        Run("", 2);
        // This is half of walking speed: 4 units in one second.
        Near(4, Run("Vertical=1, Crouch", 50).z, 0.1f);
        Assert.Equal(Move.MovementState.crouching, scene.move.state);
        Near(0.5f, scene.player.transform.localScale.y, 0);
        Run("", 1);
        Near(1, scene.player.transform.localScale.y, 0);
    }

    [Fact]
    public void JumpRisesAboutTwoInTheAirAndGravityBringsItBack()
    {
        Run("", 2);
        float top = Run("Jump", 1).y;
        for (int i = 0; i < 30; i++)
        {
            top = Math.Max(top, Run("", 1).y);
        }
        // Starting from y 1, the peak over these 31 frames should be near 3.
        Near(3, top, 0.1f);
        Assert.Equal(Move.MovementState.air, scene.move.state);
        Near(1, scene.move.controller.stepOffset, 0);
        // Resting again at y 1 means the floor top is at 0 and the controller's half height is 1.
        Near(1, Run("", 40).y, 0.001f);
        Assert.Equal(Move.MovementState.walking, scene.move.state);
        Near(0.5f, scene.move.controller.stepOffset, 0);
    }

    [Fact]
    public void AirJumpsRunOutAfterTwo()
    {
        Run("", 2);
        for (int jump = 0; jump < 4; jump++)
        {
            float before = scene.player.transform.position.y;
            // The jump is pressed four times, 30 frames apart; the first three must raise y and
            // the fourth must not.
            Assert.Equal(jump < 3, Run("Jump", 1).y > before);
            Run("", 29);
        }
    }

    [Fact]
    public void SprintThenCrouchSlidesThenStaysCrouchedUntilSprintIsPressed()
    {
        Run("", 2);
        float start = Run("Vertical=1, Sprint", 20).z;
        Run("Vertical=1, Sprint, Crouch", 1);
        Assert.Equal(Move.MovementState.sliding, scene.move.state);
        Near(0.5f, scene.player.transform.localScale.y, 0);
        Assert.True(Run("Vertical=1, Sprint", 17).z - start > 7);
        Run("Vertical=1, Sprint", 10);
        Assert.Equal(Move.MovementState.crouching, scene.move.state);
        Run("Vertical=1", 1);
        Run("Vertical=1, Sprint", 2);
        Assert.Equal(Move.MovementState.sprinting, scene.move.state);
    }

    [Fact]
    public void JumpBesideTheWallThenJumpRunsAlongItUntilTheWallEnds()
    {
        // Walks right against the wall, whose near face at x 1.75 holds a controller 0.5 half wide
        // at x 1.25.
        Run("Horizontal=1", 16);
        Run("Vertical=1, Jump", 1);
        Run("Vertical=1", 5);
        Vector3 start = Run("Vertical=1, Jump", 1);
        Vector3 end = Run("Vertical=1", 10);
        Assert.True(end.z - start.z > 2.5f);
        Assert.True(end.y > start.y);
        start = Run("Vertical=1", 15);
        end = Run("Vertical=1", 5);
        // By now the player should be past the wall's end at z 6, moving at most about 1 unit in 5
        // frames and dropping.
        Assert.True(end.z - start.z <= 1.001f);
        Assert.True(end.y < start.y);
    }

    [Fact]
    public void FallingBelowMinusFiftyRespawnsAtTheSpawnPoint()
    {
        bool respawned = false;
        for (int i = 0; i < 300 && !respawned; i++)
        {
            Vector3 p = Run("Vertical=-1", 1);
            // Walking toward -z leaves the floor at z -20; an exact (0, 5, 0) marks the respawn,
            // checked for up to 300 frames.
            respawned = p.x == 0 && p.y == 5 && p.z == 0;
        }
        Assert.True(respawned);
        Near(5, Run("", 1).y);
    }

    [Fact]
    public void CalcObjectLogsTooDifferent()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // A second Load within the test sends Start again while the log is already being captured.
        Scene.Load();
        Assert.Contains("Too Different!", log.ToString());
    }
}

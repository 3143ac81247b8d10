/*
 * Drives a level through the stub engine and checks running, jumping, grabbing and pushing blocks,
 * pickups, death and respawn, the end screen and the saved level flags. Every test opens its level
 * through OpenLevel, which opens the scene and caches the player controller, its body and its
 * animator. Touch fakes a contact between the player and a named object and runs one frame. Input
 * reaches the game through the Input, SystemInfo and Slider stubs, and time moves through
 * Scenes.Run, RunUntil or EngineLoop.Frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
    ChickenController m_chicken;
    Rigidbody2D m_body;
    Animator m_animator;

    void OpenLevel(string level = "Lv1_Alpha")
    {
        Open(level);
        m_chicken = Find<ChickenController>();
        m_body = m_chicken.GetComponent<Rigidbody2D>();
        // The animator sits on the player's sixth child, index 5; the tests read its speed,
        // isJumping and isDead parameters.
        m_animator = m_chicken.transform.GetChild(5).GetComponent<Animator>();
    }

    void Touch(string name, string message = "OnCollisionEnter2D")
    {
        // Runs one frame after the contact so the game's reaction can be asserted; triggers pass
        // OnTriggerEnter2D as the message.
        Scenes.Contact(m_chicken.gameObject, Named(name), message);
        Scenes.Run(1);
    }

    [Fact]
    public void DesktopAxisRunsAndTurnsTheChicken()
    {
        OpenLevel();
        Input.SetAxis("Horizontal", -1);
        Scenes.Run(1);
        // A full left press gives velocity x -5, a mirrored scale, an impulse direction of -1 and
        // an animator speed of 1, not -1.
        Assert.Equal(-5f, m_body.velocity.x);
        Assert.Equal(-1f, m_chicken.transform.localScale.x);
        Assert.Equal(-1f, m_chicken.m_impulseDirection);
        Assert.Equal(1f, m_animator.GetFloat("speed"));
        Input.SetAxis("Horizontal", 1);
        Scenes.Run(1);
        Assert.Equal(5f, m_body.velocity.x);
        Assert.Equal(1f, m_chicken.transform.localScale.x);
        Assert.Equal(1f, m_chicken.m_impulseDirection);
        Input.SetAxis("Horizontal", 0);
        Scenes.Run(1);
        Assert.Equal(0f, m_body.velocity.x);
        Assert.Equal(0f, m_animator.GetFloat("speed"));
    }

    [Fact]
    public void HandheldSliderRunsTheChickenOutsideTheDeadZone()
    {
        OpenLevel();
        SystemInfo.deviceType = DeviceType.Handheld;
        Slider slider = Named("MovementSlider").GetComponent<Slider>();
        // Pairs of slider value and expected velocity around the centre 5: 5.5 and 4.5 run at ±5,
        // 5.4 and 4.6 stay in the dead zone, and the ends run at full speed.
        foreach ((float value, float velocity) in new[] { (5.5f, 5f), (5.4f, 0f), (4.5f, -5f), (4.6f, 0f), (10f, 5f), (0f, -5f) })
        {
            slider.value = value;
            Scenes.Run(2);
            Assert.Equal(velocity, m_body.velocity.x);
        }
        // Letting go is expected to snap the slider to the centre 5, inside the dead zone, so two
        // frames later the body has stopped.
        Named("LevelUI").GetComponent<SliderController>().NotPressed();
        Assert.Equal(5f, slider.value);
        Scenes.Run(2);
        Assert.Equal(0f, m_body.velocity.x);
    }

    [Fact]
    public void JumpThenOneAirJumpOnly()
    {
        OpenLevel();
        Assert.True(m_chicken.m_grounded);
        Assert.False(m_animator.GetBool("isJumping"));
        // At twice the fixed rate, a press in a frame with no fixed step still jumps.
        Input.Press(KeyCode.UpArrow);
        // At fixedDeltaTime 0.02, two frames of 0.01 s add up to one fixed step between them.
        EngineLoop.Frame(0.01f);
        EngineLoop.Frame(0.01f);
        Assert.Equal(10f, m_body.velocity.y);
        Assert.True(m_chicken.m_jumping.isPlaying);
        // In the air now.
        m_chicken.transform.position = new Vector3(0, 5, 0);
        m_body.velocity = new Vector2(0, 2);
        // Called directly, not through a key; high above the ground this is the one air jump,
        // which sets velocity y back to 10 and plays the double-jump sound.
        m_chicken.Jump();
        Scenes.Run(1);
        Assert.True(m_animator.GetBool("isJumping"));
        Assert.Equal(10f, m_body.velocity.y);
        Assert.True(m_chicken.m_doubleJump.isPlaying);
        m_body.velocity = new Vector2(0, 2);
        // A second air jump is expected to do nothing, leaving the 2 set just before.
        m_chicken.Jump();
        Scenes.Run(1);
        Assert.Equal(2f, m_body.velocity.y);
        // Falling, each fixed step adds 1.5 x gravity x the step.
        m_body.velocity = new Vector2(0, -1);
        Scenes.Run(1);
        // -1 - 1.5 x 9.81 x 0.02 = -1.2943, compared to four decimal places.
        Assert.Equal(-1f - 1.5f * 9.81f * 0.02f, m_body.velocity.y, 4);
    }

    [Fact]
    public void OnlyTheGroundLayerGroundsAndTheTriggerDropsAPendingJump()
    {
        OpenLevel();
        GameObject ground = Named("Ground");
        // Layer 0 is Default in the LayerMask stub, so one frame later the ground no longer
        // grounds the player.
        ground.layer = 0;
        Scenes.Run(1);
        Assert.False(m_chicken.m_grounded);
        ground.layer = LayerMask.NameToLayer("Ground");
        m_chicken.Jump();
        // With a jump queued, the trigger is told it met the ground; ending grounded, at zero
        // vertical velocity and with no jump sound shows the queued jump was dropped.
        Scenes.Contact(Named("JumpTrigger"), ground, "OnTriggerEnter2D");
        Scenes.Run(1);
        Assert.True(m_chicken.m_grounded);
        Assert.Equal(0f, m_body.velocity.y);
        Assert.False(m_chicken.m_jumping.isPlaying);
    }

    [Fact]
    public void GrabCarriesTheBlockAndLettingGoPutsItBack()
    {
        OpenLevel();
        BlockManipulationController laser = Find<BlockManipulationController>();
        GameObject block = Named("Block");
        GameObject highlight = block.transform.GetChild(2).gameObject;
        LineRenderer line = laser.GetComponent<LineRenderer>();
        Assert.False(highlight.activeSelf);
        Input.Press(KeyCode.Space);
        Scenes.Run(1);
        Assert.Same(block, laser.m_currentBlock);
        Assert.Same(m_chicken.transform, block.transform.parent);
        Assert.True(highlight.activeSelf);
        Assert.True(laser.m_grab.isPlaying);
        Assert.Equal(block.transform.position, line.GetPosition(1));
        // Stopped by hand so the next frame shows that holding the block does not start the sound
        // again.
        laser.m_grab.Stop();
        m_chicken.transform.position = new Vector3(1, 1, 0);
        Scenes.Run(1);
        Assert.False(laser.m_grab.isPlaying);
        // With the player moved to x 1, the carried block follows to x 2.5, keeping 1.5 units
        // ahead.
        Assert.Equal(2.5f, block.transform.position.x, 4);
        Input.Release(KeyCode.Space);
        Scenes.Run(1);
        Assert.Same(m_chicken.m_boxList.transform, block.transform.parent);
        Assert.False(highlight.activeSelf);
        Assert.Null(laser.m_currentBlock);
        Assert.Equal(line.GetPosition(0), line.GetPosition(1));
        // Past 2 units a held block is dropped.
        m_chicken.Grab();
        Scenes.Run(1);
        // The block at x 4 is 3 units from the player left at x 1, past the 2-unit limit.
        block.transform.position = new Vector3(4, 1, 0);
        Scenes.Run(1);
        Assert.Same(m_chicken.m_boxList.transform, block.transform.parent);
        Assert.False(highlight.activeSelf);
        Assert.Equal(line.GetPosition(0), line.GetPosition(1));
    }

    [Fact]
    public void PushTargetsTheBlockWithoutCarryingItAndEndsGrab()
    {
        OpenLevel();
        BlockManipulationController laser = Find<BlockManipulationController>();
        GameObject block = Named("Block");
        Input.Press(KeyCode.F);
        Scenes.Run(1);
        Assert.Same(block, laser.m_currentBlock);
        Assert.Same(m_chicken.m_boxList.transform, block.transform.parent);
        Assert.True(laser.m_push.isPlaying);
        laser.m_push.Stop();
        // The grab flag is set by hand to check that a push clears it, and that the push sound
        // stopped above is not restarted.
        m_chicken.m_grab = true;
        Scenes.Run(1);
        Assert.False(m_chicken.m_grab);
        Assert.False(laser.m_push.isPlaying);
    }

    [Fact]
    public void BlockFreezesForEnemiesAndReturnsToItsStartFromInsideGround()
    {
        OpenLevel();
        GameObject block = Named("Block");
        Rigidbody2D body = block.GetComponent<Rigidbody2D>();
        Scenes.Contact(block, Named("Robot"), "OnCollisionEnter2D");
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, body.constraints);
        Scenes.Contact(block, Named("Robot"), "OnCollisionExit2D");
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
        block.transform.position = new Vector3(3, 0, 0);
        // A second object named and tagged Block, with the stub's default 1 x 1 collider, plays
        // another block overlapping this one.
        GameObject same = new GameObject("Block") { tag = "Block" };
        same.AddComponent<Collider2D>();
        block.SendMessage("OnTriggerStay2D", same.GetComponent<Collider2D>());
        Assert.Equal(3f, block.transform.position.x);
        block.SendMessage("OnTriggerStay2D", Named("Ground").GetComponent<Collider2D>());
        // Overlapping the ground, unlike overlapping another block, sends the block to (1.5, 1,
        // 0), where it started.
        Assert.Equal(new Vector3(1.5f, 1, 0), block.transform.position);
    }

    [Fact]
    public void ChicksAreCountedOnce()
    {
        OpenLevel();
        GameObject chick = Named("Chick");
        // A second pickup tagged collectable, with a 1 x 1 box, lets the count go past one.
        new GameObject("Chick2") { tag = "collectable" }.AddComponent<Collider2D>();
        Touch("Chick");
        Assert.False(chick);
        Assert.True(m_chicken.m_collected.isPlaying);
        Assert.Equal("x1", GameObject.FindGameObjectWithTag("Finish").GetComponent<Text>().text);
        Touch("Chick2");
        Scenes.Run(1);
        Assert.Equal("x2", GameObject.FindGameObjectWithTag("Finish").GetComponent<Text>().text);
    }

    [Fact]
    public void DeathRespawnsAtTheLastCheckpointAndResetsTheWorld()
    {
        OpenLevel();
        GameObject robot = Named("Robot");
        GameObject obstacle = Named("MovingObstacle");
        Touch("RobotHead");
        Scenes.Run(260);
        Assert.False(robot.activeSelf);
        obstacle.transform.position = new Vector3(30, 2, 0);
        Touch("Checkpoint", "OnTriggerEnter2D");
        Touch("Spikes");
        Assert.True(m_animator.GetBool("isDead"));
        Assert.True(m_chicken.m_dead.isPlaying);
        Assert.InRange(m_chicken.m_dead.pitch, 1f, 3f);
        Input.SetAxis("Horizontal", 1);
        Scenes.Run(40);
        Assert.Equal(0f, m_body.velocity.x);
        // Forty frames after death the right press still gives no motion, and the player is not
        // yet back at the checkpoint.
        Assert.NotEqual(new Vector3(6, 1, 0), m_chicken.transform.position);
        // The checkpoint touched before dying sets where the player comes back, at x 6.
        Scenes.RunUntil(() => m_chicken.transform.position.x == 6, 15);
        Assert.Equal(new Vector3(6, 1, 0), m_chicken.transform.position);
        Assert.False(m_animator.GetBool("isDead"));
        Assert.True(robot.activeSelf);
        // The body at its own spawn, not its head's.
        Assert.InRange(robot.transform.position.x, 11.95f, 12f);
        Assert.Equal(1f, robot.transform.position.y);
        Assert.True(robot.GetComponent<Collider2D>().enabled && Named("RobotHead").GetComponent<Collider2D>().enabled);
        Assert.Equal(new Vector3(16, 2, 0), obstacle.transform.position);
    }

    /// <summary>
    /// Completion, all-chicks and no-deaths badges in that order; a badge not earned is expected to
    /// be found as null.
    /// </summary>
    GameObject[] EndBadges() => new[] { Named("LevelCompleteBadge"), Named("AllChicksBadge"), Named("FlawlessBadge") };

    [Fact]
    public void ExitShowsTheEndScreenWithEarnedBadges()
    {
        OpenLevel();
        Touch("Chick");
        // One chick and no death earn all three badges; the exit also stops time and swaps the
        // level controls for the end screen.
        Touch("Exit");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Named("LevelUI"));
        Assert.True(Named("LevelEndUI"));
        Assert.All(EndBadges(), Assert.NotNull);
        OpenLevel();
        Touch("Spikes");
        // A second run that dies on spikes and waits 60 frames before the exit earns only the
        // completion badge.
        Scenes.Run(60);
        Touch("Exit");
        GameObject[] badges = EndBadges();
        Assert.NotNull(badges[0]);
        Assert.Null(badges[1]);
        Assert.Null(badges[2]);
    }

    [Fact]
    public void ChangeLevelsSavesTheFlagsAndLoadsTheNextLevel()
    {
        // Saved before the level, so a run that collects no chicks must keep this True rather than
        // overwrite it with False.
        Save("lvl1_ChicksCollected", "True");
        OpenLevel();
        Touch("Spikes");
        Scenes.Run(60);
        Touch("Exit");
        Find<LevelUI>().ChangeLevels();
        Scenes.Run(1);
        Assert.Equal("Lv2_Alpha", Scene);
        Assert.Equal("True", PlayerPrefs.GetString("lvl1_Complete"));
        Assert.Equal("True", PlayerPrefs.GetString("lvl1_ChicksCollected"));
        Assert.Equal("False", PlayerPrefs.GetString("lvl1_NoDeaths"));
        // Level 4 is the last, so its ChangeLevels goes to the main menu.
        OpenLevel("Lv4_Alpha");
        Touch("Exit");
        Find<LevelUI>().ChangeLevels();
        Scenes.Run(1);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("True", PlayerPrefs.GetString("lvl4_NoDeaths"));
        Assert.Equal("False", PlayerPrefs.GetString("lvl4_ChicksCollected"));
    }

    [Fact]
    public void EndButtonsSaveAndLoadTheirSceneWithTimeRunning()
    {
        foreach ((string button, string scene) in new[] { ("LevelSelect", "LevelSelect"), ("BackToMenu", "MainMenu"), ("Credits", "Credits") })
        {
            // An empty prefs file on each pass, so the Complete flag checked below can only come
            // from this pass's button.
            System.IO.File.WriteAllText(m_prefs, "");
            OpenLevel("Lv3_Alpha");
            Touch("Exit");
            // Each button is called by name through reflection; timeScale must be 1 again before
            // any frame runs.
            typeof(LevelUI).GetMethod(button).Invoke(Find<LevelUI>(), null);
            Assert.Equal(1f, Time.timeScale);
            Scenes.Run(1);
            Assert.Equal(scene, Scene);
            Assert.Equal("True", PlayerPrefs.GetString("lvl3_Complete"));
        }
        System.IO.File.WriteAllText(m_prefs, "");
        OpenLevel();
        Touch("Exit");
        Find<LevelUI>().BackToMenuNoSave();
        Scenes.Run(1);
        Assert.Equal("MainMenu", Scene);
        // The file itself is read, so no level-1 key may have reached disk.
        Assert.DoesNotContain("lvl1", System.IO.File.ReadAllText(m_prefs));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        OpenLevel();
        LevelUI ui = Find<LevelUI>();
        GameObject controls = Named("LevelUI");
        ui.PauseGame();
        Scenes.Run(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Named("Pause"));
        // The control overlay, named LevelUI, is hidden while paused and shown again on resume.
        Assert.False(controls.activeSelf);
        ui.ResumeGame();
        Scenes.Run(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Named("Pause"));
        Assert.True(controls.activeSelf);
    }
}

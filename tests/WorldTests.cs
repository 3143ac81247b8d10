/*
 * Checks the game's world behaviours inside loaded scenes. Each fact opens a scene and finds
 * objects by name or by component. It then sends collision or trigger messages to stand for
 * contacts, advances frames with Scenes.Run, and asserts on positions, scales, flags and the
 * loaded scene. Make builds bare objects so single scripts can be tested apart from the level's
 * own objects. Inside a fact the order of contacts and runs matters, because each assertion reads
 * the state that the earlier steps left.
 */
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
    /// <summary>
    /// Creates an object at (x, y, 0) and adds a Collider2D before T, so the component under test
    /// sits on an object that can take part in simulated contacts. It returns T so the test can set
    /// its fields.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<Collider2D>();
        return g.AddComponent<T>();
    }

    [Fact]
    public void RobotWalksLeftTurnsOnAnythingButGroundAndDiesOnHazards()
    {
        Open("Lv1_Alpha");
        GameObject robot = Named("Robot");
        // Fifty frames bring the robot to x = 10, checked to one decimal place.
        Scenes.Run(50);
        Assert.Equal(10f, robot.transform.position.x, 1);
        // Ground is touched first and must not turn the robot. Only the Block contact flips
        // localScale.x to -1.
        Scenes.Contact(robot, Named("Ground"), "OnCollisionEnter2D");
        Scenes.Contact(robot, Named("Block"), "OnCollisionEnter2D");
        Assert.Equal(-1f, robot.transform.localScale.x);
        Scenes.Run(50);
        Assert.Equal(12f, robot.transform.position.x, 1);
        // A contact with the chicken also turns the robot, flipping the scale from -1 back to 1.
        Scenes.Contact(robot, Named("Chicken"), "OnCollisionEnter2D");
        Assert.Equal(1f, robot.transform.localScale.x);
        Scenes.Contact(robot, Named("Spikes"), "OnCollisionEnter2D");
        // One frame lets the destruction take effect, after which the Unity object compares as
        // false.
        Scenes.Run(1);
        Assert.False(robot);
        // The chicken's next respawn passes over the destroyed robot.
        Animator animator = Find<Animator>();
        Scenes.Contact(Named("Chicken"), Named("Spikes"), "OnCollisionEnter2D");
        Scenes.Run(60);
        Assert.False(animator.GetBool("isDead"));
    }

    [Fact]
    public void StompedRobotGoesAfterFiveSecondsAndRespawns()
    {
        Open("Lv1_Alpha");
        GameObject robot = Named("Robot");
        EnemyDeathController head = Find<EnemyDeathController>();
        Rigidbody2D chicken = Named("Chicken").GetComponent<Rigidbody2D>();
        // Landing on the head disables both colliders, plays m_death and bounces the chicken up at
        // 5 units per second.
        Scenes.Contact(Named("Chicken"), head.gameObject, "OnCollisionEnter2D");
        Assert.False(robot.GetComponent<Collider2D>().enabled || head.GetComponent<Collider2D>().enabled);
        Assert.True(head.m_death.isPlaying);
        Assert.Equal(5f, chicken.velocity.y);
        // At 0.02 s a frame, 245 frames is 4.9 s and 255 frames is 5.1 s, so the robot must still
        // be active at the first mark and hidden by the second.
        Scenes.Run(245);
        Assert.True(robot.activeSelf);
        Scenes.Run(10);
        Assert.False(robot.activeSelf);
        // Respawn reactivates the robot, turns both colliders back on and puts it at (12, 1, 0).
        head.Respawn();
        Assert.True(robot.activeSelf);
        Assert.True(robot.GetComponent<Collider2D>().enabled && head.GetComponent<Collider2D>().enabled);
        Assert.Equal(new Vector3(12, 1, 0), robot.transform.position);
        // RobotDeath: a Hazard trigger loads GameOver, nothing else does.
        RobotDeath death = Make<RobotDeath>("Robot2");
        // Block is not a hazard, so after one frame the scene is still Lv1_Alpha.
        Scenes.Contact(death.gameObject, Named("Block"), "OnTriggerEnter2D");
        Scenes.Run(1);
        Assert.Equal("Lv1_Alpha", Scene);
        Scenes.Contact(death.gameObject, Named("Spikes"), "OnTriggerEnter2D");
        Scenes.Run(1);
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void PlatformsObstaclesAndFansMove()
    {
        Open("Lv1_Alpha");
        // Both platforms start at (3, 7). After one frame only the moving axis reads -4.4, while
        // the other axis keeps its start value.
        pingPongPlatformScript across = Make<pingPongPlatformScript>("Across", 3, 7);
        pingPongPlatformScript up = Make<pingPongPlatformScript>("Up", 3, 7);
        up.isHorizontal = false;
        pingPongPlatformScript endless = Make<pingPongPlatformScript>("Endless");
        endless.isBoundless = true;
        endless.ToggleScale = true;
        MovingObstacleScript auto = Make<MovingObstacleScript>("Auto");
        auto.movingObstacleAnimation = auto.gameObject.AddComponent<Animation>();
        RotatingFanScript fan = Make<RotatingFanScript>("Fan");
        RotatingFanScript back = Make<RotatingFanScript>("Back");
        back.isClockWise = false;
        Scenes.Run(1);
        Assert.Equal(-4.4f, across.transform.position.x, 4);
        Assert.Equal(7f, across.transform.position.y);
        Assert.Equal(3f, up.transform.position.x);
        Assert.Equal(-4.4f, up.transform.position.y, 4);
        // From x = 0, the boundless platform moves 0.2 in one frame.
        Assert.Equal(0.2f, endless.transform.position.x, 4);
        Assert.True(auto.movingObstacleAnimation.isPlaying);
        // The clockwise flag picks the sign: the default fan reads +10 degrees after one frame and
        // the reversed fan reads -10.
        Assert.Equal(10f, fan.transform.rotation.eulerAngles.z);
        Assert.Equal(-10f, back.transform.rotation.eulerAngles.z);
        // After 150 more frames the horizontal platform reaches 4.4, the mirror of its -4.4
        // reading.
        Scenes.Run(150);
        Assert.Equal(4.4f, across.transform.position.x, 3);
        // After a Ground and a Block contact, the next frame steps 0.2 in the negative direction.
        // A second Block contact makes localScale.x read -1, and the following frame brings the
        // platform back to x.
        Scenes.Contact(endless.gameObject, Named("Ground"), "OnCollisionEnter2D");
        Scenes.Contact(endless.gameObject, Named("Block"), "OnCollisionEnter2D");
        float x = endless.transform.position.x;
        Scenes.Run(1);
        Assert.Equal(x - 0.2f, endless.transform.position.x, 4);
        Scenes.Contact(endless.gameObject, Named("Block"), "OnCollisionEnter2D");
        Assert.Equal(-1f, endless.transform.localScale.x);
        Scenes.Run(1);
        Assert.Equal(x, endless.transform.position.x, 4);
    }

    [Fact]
    public void ChickenStartsAnObstacleAndRidesIt()
    {
        Open("Lv1_Alpha");
        MovingObstacleScript obstacle = Find<MovingObstacleScript>();
        GameObject chicken = Named("Chicken");
        Assert.False(obstacle.movingObstacleAnimation.isPlaying);
        // The chicken's contact starts the obstacle's animation and parents the chicken to it.
        // Moving the obstacle by 0.1 therefore carries the chicken to x = 0.1.
        Scenes.Contact(chicken, obstacle.gameObject, "OnCollisionEnter2D");
        Assert.True(obstacle.movingObstacleAnimation.isPlaying);
        Assert.Same(obstacle.transform, chicken.transform.parent);
        obstacle.transform.position += new Vector3(0.1f, 0, 0);
        Assert.Equal(0.1f, chicken.transform.position.x, 4);
        // Touching the ground as well while riding does not lose the platform's last place.
        Scenes.Contact(chicken, Named("Ground"), "OnCollisionStay2D");
        Scenes.Contact(chicken, obstacle.gameObject, "OnCollisionStay2D");
        Scenes.Contact(chicken, obstacle.gameObject, "OnCollisionExit2D");
        Assert.Null(chicken.transform.parent);
        Assert.Equal(0.1f, chicken.transform.position.x, 4);
        // Leaving keeps the platform's speed: 0.1 in a 0.02 s step.
        Vector2 velocity = chicken.GetComponent<Rigidbody2D>().velocity;
        // The x velocity is rounded to three places, because 0.1 / 0.02 = 5 need not come out
        // exact in floats.
        Assert.Equal((5f, 0f), ((float)System.Math.Round(velocity.x, 3), velocity.y));
    }

    [Fact]
    public void CameraFollowsThePlayerAndZonesEaseItsProperties()
    {
        Open("Lv1_Alpha");
        CameraController cam = Find<CameraController>();
        Camera camera = cam.GetComponent<Camera>();
        Named("Chicken").transform.position = new Vector3(10, 1, 0);
        Scenes.Run(1);
        // The expected x is 5 plus 10 * 0.3 * 0.02 = 0.06, that is 5.06 after one frame.
        Assert.Equal(5f + 10f * 0.3f * 0.02f, cam.transform.position.x, 4);
        setCameraPropertiesOnZoneEnter zone = Make<setCameraPropertiesOnZoneEnter>("Zone");
        zone.xOffset = 2;
        zone.yOffset = 1;
        zone.OrthaphagizSize = 8;
        zone.CameraSmoothDuration = 0.5f;
        Scenes.Run(1);
        // Entering the zone targets offsets 2 and 1 and size 8. Thirty frames later the camera's
        // fields hold these values.
        Scenes.Contact(zone.gameObject, Named("Chicken"), "OnTriggerEnter2D");
        Scenes.Run(30);
        Assert.Equal((2f, 1f, 8f), (cam.m_CameraXOffest, cam.m_CameraYOffest, cam.m_CameraOrthophagicSize));
        // After 1000 frames the camera's size has reached 8 and the background's x scale reads 16,
        // twice that size.
        Scenes.Run(1000);
        Assert.Equal(8f, camera.orthographicSize, 2);
        Assert.Equal(16f, cam.BackGround.transform.localScale.x, 2);
        Scenes.Contact(zone.gameObject, Named("Chicken"), "OnTriggerExit2D");
        // Ten frames after leaving, the camera is still easing. Five more frames return the fields
        // to 5, 3 and 5.
        Scenes.Run(10);
        Assert.True(cam.isLerping);
        Scenes.Run(5);
        Assert.Equal((5f, 3f, 5f), (cam.m_CameraXOffest, cam.m_CameraYOffest, cam.m_CameraOrthophagicSize));
        // Leaving while it still eases in takes it back too.
        Scenes.Contact(zone.gameObject, Named("Chicken"), "OnTriggerEnter2D");
        Scenes.Run(5);
        Scenes.Contact(zone.gameObject, Named("Chicken"), "OnTriggerExit2D");
        Scenes.Run(30);
        Assert.Equal((5f, 3f, 5f), (cam.m_CameraXOffest, cam.m_CameraYOffest, cam.m_CameraOrthophagicSize));
        // SetCameraProperties applies the size at once, without running any frames.
        cam.SetCameraProperties(1, 2, 7);
        Assert.Equal(7f, camera.orthographicSize);
        Assert.Equal((1f, 2f), (cam.m_CameraXOffest, cam.m_CameraYOffest));
    }

    [Fact]
    public void ParallaxLayersBehindFollowTheCameraAndLayersInFrontMoveAgainstIt()
    {
        Open("Lv1_Alpha");
        // The front layer sits at z = -2 and the behind layer at z = 0.5. The asserts expect each
        // layer to move by the camera's step times its z.
        Transform front = new GameObject("Front").transform;
        front.position = new Vector3(0, 0, -2);
        Transform behind = new GameObject("Behind").transform;
        behind.position = new Vector3(0, 0, 0.5f);
        Parallaxing parallax = new GameObject("Parallax").AddComponent<Parallaxing>();
        parallax.backgrounds = new[] { front, behind };
        parallax.smoothing = 50;
        // One frame runs before the baselines are recorded, so the later frame measures only the
        // camera's 1-unit move.
        Scenes.Run(1);
        Transform cam = Find<CameraController>().transform;
        float camX = cam.position.x, frontX = front.position.x, behindX = behind.position.x;
        cam.position += new Vector3(1, 0, 0);
        Scenes.Run(1);
        // With the camera moved by 1, the front layer must shift by -2 and the behind layer by
        // 0.5.
        Assert.Equal((cam.position.x - camX) * -2, front.position.x - frontX, 4);
        Assert.Equal((cam.position.x - camX) * 0.5f, behind.position.x - behindX, 4);
    }

    [Fact]
    public void GameManagerSwitchesScreensAndStates()
    {
        // The manager scene is loaded over Credits, so the main screen's text names Credits as the
        // current level.
        Open("Credits");
        gameManager manager = Scenes.ManagerScene();
        UIManager ui = manager.UIManager.GetComponent<UIManager>();
        Scenes.Run(1);
        Assert.True(ui.MainScreenUI.activeSelf);
        Assert.False(ui.gameplayUI.activeSelf || ui.HelpUI.activeSelf || ui.gameOverUI.activeSelf || ui.LevelSelectUI.activeSelf || ui.Environement.activeSelf || ui.Player.activeSelf);
        Assert.Equal("Current Level : Credits", ui.MainScreenUICurrentLevelText.GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(gameManager.CurrentGameStateEnum.MainScreenState, manager.CurrentGameState);
        // beginNewGame shows the gameplay UI, environment and player and hides the main screen.
        // endGame then hides the gameplay UI and the player again.
        manager.beginNewGame();
        Assert.True(ui.gameplayUI.activeSelf && ui.Environement.activeSelf && ui.Player.activeSelf);
        Assert.False(ui.MainScreenUI.activeSelf);
        Assert.Equal(gameManager.CurrentGameStateEnum.GameplayState, manager.CurrentGameState);
        manager.endGame();
        Assert.True(ui.gameOverUI.activeSelf);
        Assert.False(ui.gameplayUI.activeSelf || ui.Player.activeSelf);
        Assert.Equal(gameManager.CurrentGameStateEnum.GameOverState, manager.CurrentGameState);
        // The UI's help and level-select calls also set the manager's state, which keeps the shown
        // screen and the state in step.
        ui.enableHelpUI();
        Assert.True(ui.HelpUI.activeSelf);
        Assert.Equal(gameManager.CurrentGameStateEnum.HelpState, manager.CurrentGameState);
        ui.enableLevelSelectUI();
        Assert.True(ui.LevelSelectUI.activeSelf);
        Assert.Equal(gameManager.CurrentGameStateEnum.LevelSelectState, manager.CurrentGameState);
        // Index 9 loads the GameOver scene after one frame.
        manager.LoadScene(9);
        Scenes.Run(1);
        Assert.Equal("GameOver", Scene);
        manager = Scenes.ManagerScene();
        Scenes.Run(1);
        // reloadGame leaves the scene on GameOver, but the earlier manager is destroyed and
        // compares as false.
        manager.reloadGame();
        Scenes.Run(1);
        Assert.Equal("GameOver", Scene);
        Assert.False(manager);
        // exitGame on a fresh manager stops the engine loop.
        Scenes.ManagerScene().exitGame();
        Assert.False(EngineLoop.Running);
    }

    [Fact]
    public void TouchIsFinishedOnlyWhenEndedOrCanceled()
    {
        // Every TouchPhase value is checked, so both helpers must agree that only Ended and
        // Canceled count as finished.
        foreach (TouchPhase phase in System.Enum.GetValues<TouchPhase>())
        {
            Touch touch = new Touch { phase = phase };
            Assert.Equal(phase == TouchPhase.Ended || phase == TouchPhase.Canceled, touch.IsFinishedOr());
            Assert.Equal(phase == TouchPhase.Ended || phase == TouchPhase.Canceled, touch.IsFinishedAnd());
        }
    }
}

/*
 * These end-to-end checks drive a hosted game through scripted commands passed to Run, such as
 * wait, click, key, axis, drag, tilt, swipe, check and slide. Run hands back a text of what is
 * showing: the window name with its buttons in brackets, then its labels as Name="value". Waits
 * add up, so each check depends on the time spent by the Run calls before it. Assertions read that
 * text, the shared Log, and objects reached through Find, FindAll, Spawn and Runner. Some tests
 * quit the Host and build a new one to show what outlasts a restart or changes with the platform.
 */
using UnityEngine;
using Xunit;

public class LaunchJobTest : HostTest
{
    [Fact]
    public void LogosThenLoadingThenTheLowQualityField()
    {
        // Over cumulative time, the first logo shows by 1 s and the second by 2.5 s. The loading
        // label shows by 3.7 s. The status text only holds what is on screen at that moment, so
        // the missing Logo1 proves the first logo was taken down.
        Assert.Contains("Logo1=\"Logo 1\"", Run("wait 1"));
        string secondLogo = Run("wait 1.5");
        Assert.Contains("Logo2=\"Logo 2\"", secondLogo);
        Assert.DoesNotContain("Logo1", secondLogo);
        Assert.Contains("LoadingLabel=\"Loading...\"", Run("wait 1.2"));

        // At 4 s the field level has loaded under its low-quality name and the launcher object is
        // gone. The quality values checked are shader LOD 200 with exponential fog turned on.
        Run("wait 0.3");
        Assert.Contains("--> running level: LacrosseField_Low", Log.ToString());
        Assert.NotNull(Find<GameManager>());
        Assert.Null(Find<LauncherController>());
        Assert.True(QualitySettingsController.DefaultController);
        Assert.Equal(200, Shader.globalMaximumLOD);
        Assert.True(RenderSettings.fog);
        Assert.Equal(FogMode.Exponential, RenderSettings.fogMode);
    }
}

public class GameStartJobTest : HostTest
{
    [Fact]
    public void TheFieldFadesInToTheMainMenuAndTriesTheSignIn()
    {
        // At 4.9 s the fade sprite is part way through, with alpha strictly between 0.05 and 0.95,
        // and no menu is listed yet. One second later the main menu shows its four buttons and the
        // fade is fully clear.
        string fading = Run("wait 4.9");
        UISprite fade = Find<UISprite>("Fade");
        Assert.InRange(fade.alpha, 0.05f, 0.95f);
        Assert.DoesNotContain("MainMenu", fading);

        Assert.Contains("MainMenu [Play Highscores Options Unlock]", Run("wait 1"));
        Assert.Equal(0f, fade.alpha);
        Assert.Contains("Leaderboard sign-in refused", Log.ToString());
        // On the default screen the GUI root uses a manual height of 768 and the hd menu atlas.
        // GuiRuleTest shows the small-screen choice.
        Assert.Equal(768, Find<UIRoot>().manualHeight);
        Assert.Equal("Menu_hd", Find<UIAtlas>("Menu_rf").replacement.name);

        // A new fade stops the one still running.
        ScreenFader.Instance.Fade(1f, 1f, null);
        Run("wait 0.1");
        // The second fade starts 0.1 s into the first. Alpha can only settle at exactly 0.5 after
        // another 1.5 s if the first fade no longer drives it.
        ScreenFader.Instance.Fade(0.5f, 0.2f, null);
        Run("wait 1.5");
        Assert.Equal(0.5f, fade.alpha);
    }
}

public class FirstPlayJobTest : HostTest
{
    [Fact]
    public void TheFirstPlayShowsTheInstructionsOnce()
    {
        // On the first launch, Play leads to the instruction window. Continue returns to the main
        // menu, and a second Play goes straight into the round at normal time scale.
        Assert.Contains("Instruction [Continue]", Run("wait 6", "click Play"));
        Assert.Contains("MainMenu [", Run("click Continue"));
        Assert.Contains("InGame [Pause Unlock]", Run("click Play", "wait 1"));
        Assert.Equal(1f, Time.timeScale);

        // A fresh Host skips the instructions at once, so whatever records that they were seen
        // outlasts the restart.
        Host.Quit();
        Host = new Host();
        Assert.Contains("InGame [Pause Unlock]", Run("wait 6", "click Play"));
    }
}

public class RunAndSteerJobTest : HostTest
{
    [Fact]
    public void TheRunnerSpeedsUpInPlaceWhileTheGroundScrollsAndItSteersDodgesAndRestarts()
    {
        StartRound();
        // front is the one segment that starts less than 50 along z. Every other segment starts
        // further out.
        Transform[] segments = System.Array.FindAll(FindAll<Transform>(), t => t.name == "Segment(Clone)");
        Transform front = System.Array.Find(segments, t => t.position.z < 50f);
        float speed = Runner.RunSpeed;
        // After 17 s the run speed has grown, but the runner still sits within 0.5 of z=0 while
        // the ground moves instead. The front segment ends between 150 and 200, ahead of all the
        // others, which stay below 100.
        Run("wait 17");
        Assert.True(Runner.RunSpeed > speed);
        Assert.InRange(Runner.transform.position.z, -0.5f, 0.5f);
        Assert.InRange(front.position.z, 150f, 200f);
        Assert.All(segments, t => Assert.True(t == front || t.position.z < 100f));

        // A held axis of 1 steers the runner past x=1, and -1 pulls it back. The E key leaves it
        // within 0.2 of z=0.
        Run("axis 1", "wait 1");
        float right = Runner.transform.position.x;
        Assert.True(right > 1f);
        Run("axis -1", "wait 1");
        Assert.True(Runner.transform.position.x < right);
        Run("key E", "wait 0.5");
        Assert.InRange(Runner.transform.position.z, -0.2f, 0.2f);
        Run("axis 0", "wait 1");
        float x = Runner.transform.position.x;
        // With the axis released and x recorded, Q shifts the runner about 2 units left (between
        // x-2.2 and x-1.8). A rightward drag of 100 then brings it back to within 0.2 of x.
        Run("key Q", "wait 0.5");
        Assert.InRange(Runner.transform.position.x, x - 2.2f, x - 1.8f);
        Run("drag 0 0 100 0", "wait 0.5");
        Assert.InRange(Runner.transform.position.x, x - 0.2f, x + 0.2f);

        // R restarts the round, putting the runner back within 0.1 of the origin and the score
        // below 1.
        Run("key R");
        Assert.InRange(Runner.transform.position.magnitude, 0f, 0.1f);
        Assert.InRange(ScoreManager.Instance.Score, 0f, 1f);

        // On the iPhone platform the axis no longer steers (x stays within 0.01), but tilt does. A
        // swipe of -100 dodges left by about 2, as Q does on the desktop.
        Host.Quit();
        Host = new Host("--platform", "IPhonePlayer");
        StartRound();
        Run("axis 1", "wait 1");
        Assert.InRange(Runner.transform.position.x, -0.01f, 0.01f);
        Run("tilt 0.5", "wait 1");
        Assert.True(Runner.transform.position.x > 1f);
        Run("tilt 0", "wait 1.5");
        x = Runner.transform.position.x;
        Run("swipe -100 0", "wait 0.5");
        Assert.InRange(Runner.transform.position.x, x - 2.2f, x - 1.8f);
    }
}

public class ShootJobTest : HostTest
{
    [Fact]
    public void ABallAppearsInHandAndAnUpwardDragShootsItTowardTheTargetItDamages()
    {
        // No ball exists at the start of a round. By 4.5 s exactly one has appeared, parented to
        // the spawn point in the hand.
        StartRound();
        Assert.Empty(FindAll<Ball>());
        Run("wait 4.5");
        Ball ball = Assert.Single(FindAll<Ball>());
        Assert.Equal("BallSpawnPoint", ball.transform.parent.name);

        Health enemy = Spawn("EnemyRunStraight", 3f, 25f).GetComponent<Health>();
        // The enemy stands 3 to the right and 25 ahead. An upward drag frees the ball from its
        // parent and gives it a positive x velocity toward that target.
        Run("drag 0 0 0 100", "wait 0.5");
        Assert.Null(ball.transform.parent);
        Assert.True(ball.rigidbody.velocity.x > 0.5f);
        // The ball carries the runner's velocity on top of the shot's 10 / 0.5 kg.
        Assert.Equal(20f, (ball.rigidbody.velocity - Runner.GetComponent<Character>().Velocity).magnitude, 1);
        Run("wait 1.5");
        Assert.True(enemy.IsDead);

        // About 5 s after the shot, the ball has been made kinematic.
        Run("wait 3.5");
        Assert.True(ball.rigidbody.isKinematic);
    }
}

public class GoalJobTest : HostTest
{
    [Fact]
    public void ABallThroughAGoalRaisesTheMultiplierOnceAndSlowsTime()
    {
        StartRound();
        Run("wait 4.5");
        Ball ball = Find<Ball>();
        // The goal is placed at x 0.6 and z 20, in the path of the upward shot.
        Spawn("Goal", 0.6f, 20f);
        Run("drag 0 0 0 100");
        // The first loop polls in 0.05 s steps, for up to 1.5 s, until the multiplier leaves 1.
        // The second loop samples the time scale for 1 s more to catch the slow-down, whose lowest
        // value must fall below 0.8.
        float slowest = 1f;
        for (int i = 0; i < 30 && ScoreManager.Instance.Multiplier == 1; i++)
        {
            Run("wait 0.05");
        }
        for (int i = 0; i < 20; i++)
        {
            Run("wait 0.05");
            slowest = Mathf.Min(slowest, Time.timeScale);
        }
        Assert.True(slowest < 0.8f);
        Assert.True(ball.rigidbody.velocity.z < 0f);
        string status = Run("wait 1");
        // One more second later the multiplier is still 2, so the goal counted once. The
        // zero-padded score text and the score above 30 agree.
        Assert.Equal(2, ScoreManager.Instance.Multiplier);
        Assert.Contains("Multiplier=\"2X\"", status);
        Assert.Contains("Score=\"000,000,0", status);
        Assert.True(ScoreManager.Instance.Score > 30f);
    }
}

public class EnemiesAndObstaclesJobTest : HostTest
{
    [Fact]
    public void TheyComeFromAheadBodyCheckWhatTheySeeAndBallsDestroyObstacles()
    {
        StartRound(true);
        Run("wait 2");
        SpawnManager manager = Find<SpawnManager>();
        // The private spawned list is read by name. Its first entry appears more than 60 ahead of
        // the runner. After it is despawned, a maximal spawn interval keeps the manager from
        // adding more during the test.
        Transform first = ((System.Collections.Generic.List<Transform>)Get(manager, "spawned"))[0];
        Assert.True(first.position.z > 60f);
        manager.Despawn(first);
        manager.Set("spawnInterval", float.MaxValue);

        // Two straight runners start at x plus and minus 8 and z 30, with an obstacle only in the
        // left lane at z 26. After 0.5 s the left one is more than 1 nearer the runner along z.
        // The chaser started at x -6 and has moved toward the runner's lane.
        Transform straight = Spawn("EnemyRunStraight", 8f, 30f);
        Transform checker = Spawn("EnemyRunStraight", -8f, 30f);
        Spawn("Obstacle", -8f, 26f);
        Transform chaser = Spawn("EnemyRunAtPlayer", -6f, 60f);
        Run("wait 0.5");
        Assert.True(checker.position.z < straight.position.z - 1f);
        Assert.True(chaser.position.x > -6f);
        manager.Despawn(chaser);
        // Within 3 s the straight runner has gone past and is inactive.
        Run("wait 3");
        Assert.False(straight.gameObject.active);

        Run("wait 2");
        // An obstacle shot with the ball is deactivated, and the runner takes no fatal harm from
        // it.
        Transform obstacle = Spawn("Obstacle", 0.6f, 20f);
        Run("drag 0 0 0 100", "wait 1.5");
        Assert.False(obstacle.gameObject.active);
        Assert.False(Runner.GetComponent<Health>().IsDead);
    }
}

public class DeathJobTest : HostTest
{
    [Fact]
    public void ACrashKillsTheRunnerThenTheGameOverMenuShowsAndRestartStartsAfresh()
    {
        StartRound();
        Spawn("EnemyRunAtPlayer", 3f, 20f);
        Health health = Runner.GetComponent<Health>();
        string status = null;
        // This polls every 0.1 s, for at most 4 s, until the chaser has killed the runner. status
        // keeps the last text, which must no longer list the InGame window.
        for (int i = 0; i < 40 && !health.IsDead; i++)
        {
            status = Run("wait 0.1");
        }
        Assert.True(health.IsDead);
        Assert.DoesNotContain("InGame", status);
        // A dot product above 0.9 means the dead runner's forward axis points almost straight up.
        Assert.True(Vector3.Dot(Runner.transform.forward, Vector3.up) > 0.9f);
        Assert.DoesNotContain("GameOverMenu", Run("wait 0.5"));

        // The game-over menu is absent 0.5 s after death but shown within the next 2.2 s. The log
        // holds exactly one screenshot line by then.
        Assert.Contains("GameOverMenu [Restart Options Highscores]", Run("wait 1.2", "wait 1"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log.ToString(), "Screenshot: ldimage.png"));

        Assert.Contains("InGame [", Run("click Restart"));
        Assert.InRange(Runner.transform.position.magnitude, 0f, 0.1f);
        Assert.InRange(ScoreManager.Instance.Score, 0f, 1f);
        Assert.False(health.IsDead);
    }
}

public class PauseJobTest : HostTest
{
    [Fact]
    public void PauseStopsTimeAndLowersTheMusicAndTheMenuLeadsOnFromThere()
    {
        StartRound();
        AudioSource music = MusicManager.Instance.audio;
        // Pause hides the in-game window at once, and the pause menu is listed within 1.5 s. The
        // music volume is the Options setting of 0.77 scaled by 0.33 while paused (about 0.254)
        // and by 0.75 in play (about 0.578).
        Assert.DoesNotContain("InGame", Run("click Pause"));
        Assert.Contains("PauseMenu [Resume Highscores Options Restart Unlock]", Run("wait 1.5"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0.33f * 0.77f, music.volume, 3);

        Assert.Contains("InGame [", Run("click Resume", "wait 1.5"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.75f * 0.77f, music.volume, 3);

        Assert.Contains("PauseMenu [", Run("key Escape", "wait 1"));
        Assert.Contains("Options [", Run("click Options"));
        Assert.Contains("PauseMenu [", Run("click Back"));
        // From the pause menu, Highscores opens the purchase window, and Back returns to the pause
        // menu.
        Assert.Contains("Purchase [", Run("click Highscores"));
        Assert.Contains("PauseMenu [", Run("click Back"));
        Assert.Contains("InGame [", Run("click Restart"));
        Assert.InRange(ScoreManager.Instance.Score, 0f, 1f);

        // The suspend command pauses a running round and stops time, as Pause does.
        Assert.Contains("PauseMenu [", Run("wait 1", "suspend"));
        Assert.Equal(0f, Time.timeScale);

        Host.Quit();
        Host = new Host();
        // On a fresh host, Escape on the main menu ends the game, and Run reports ended.
        Assert.Equal("ended", Run("wait 6", "key Escape"));
        Assert.True(Host.Ended);
    }
}

public class OptionsJobTest : HostTest
{
    [Fact]
    public void MusicSettingsInstructionsAndCreditsWorkAndTheSettingsLast()
    {
        // The Options window starts with music on and volume 0.77. Each check of Music toggles
        // both the manager's flag and the audio source's playback.
        Assert.Contains("Options [Instructions Credits Back Unlock Music=on Volume=0.77]", Run("wait 6", "click Options"));
        Run("check Music");
        Assert.False(MusicManager.Instance.IsPlaying);
        Assert.False(MusicManager.Instance.audio.isPlaying);
        Run("check Music");
        Assert.True(MusicManager.Instance.audio.isPlaying);
        Run("slide Volume 0.5");
        Assert.Equal(0.5f, MusicManager.Instance.Volume);
        // The audio volume is the setting times 0.33 here: 0.5 gives 0.165.
        Assert.Equal(0.33f * 0.5f, MusicManager.Instance.audio.volume, 3);

        Assert.Contains("Instruction [Continue]", Run("click Instructions"));
        Assert.Contains("Options [", Run("click Continue"));
        string credits = Run("click Credits");
        Assert.Contains("Name=\"Runner team\" | Role=\"Design and code\"", credits);
        Assert.Contains("Name=\"Field band\" | Role=\"Music\"", credits);
        // Website only writes an OpenURL line to the log.
        Run("click Website");
        Assert.Contains("OpenURL: https://example.com/team", Log.ToString());
        Assert.Contains("Options [", Run("click Back"));
        // Music is switched off again before leaving. The fresh host then shows Music=off and
        // Volume=0.50 and plays nothing, so both settings outlast the restart.
        Run("check Music");
        Assert.Contains("MainMenu [", Run("click Back"));

        Host.Quit();
        Host = new Host();
        Assert.Contains("Music=off Volume=0.50", Run("wait 6", "click Options"));
        Assert.False(MusicManager.Instance.audio.isPlaying);
    }
}

public class PurchaseJobTest : HostTest
{
    [Fact]
    public void ThePurchaseWindowShowsThePriceAndTheStoresAnswerThenLeadsBack()
    {
        Run("wait 6");
        // Highscores and Unlock open the same purchase window. With no store answer the price
        // reads unknown, and Purchase brings up a failure box whose Back returns to the main menu.
        string window = Run("click Highscores");
        Assert.Contains("Purchase [Purchase Back]", window);
        Assert.Contains("Price=\"[22CC22]Price unknown[-]\"", window);
        string answer = Run("click Purchase");
        Assert.Contains("MessageBox [Back] | Title=\"Purchase Failed\"", answer);
        Assert.Contains("Message=\"The store is not available.\"", answer);
        Assert.Contains("MainMenu [", Run("click Back"));
        Assert.Contains("Purchase [", Run("click Unlock"));
        Assert.Contains("MainMenu [", Run("click Back"));

        StartRound();
        // When reached from the pause menu, the failure box's Back returns there instead of to the
        // main menu.
        Run("click Pause", "wait 1", "click Unlock", "click Purchase");
        Assert.Contains("PauseMenu [", Run("click Back"));

        Run("click Resume", "wait 1");
        // Unlock during play opens the purchase window and stops time. Back restores the in-game
        // window and a time scale of 1.
        Assert.Contains("Purchase [", Run("click Unlock", "wait 1"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("InGame [", Run("click Back", "wait 1"));
        Assert.Equal(1f, Time.timeScale);
    }
}

public class MusicJobTest : HostTest
{
    [Fact]
    public void TracksPlayInTurnWithTheirNameSlidingInAndOut()
    {
        AudioSource music = null;
        string first = null;
        Assert.Contains("Track=\"", Run("wait 5.5"));
        music = MusicManager.Instance.audio;
        first = music.clip.name;
        Assert.Contains("Track=\"" + first + "\"", Run("wait 0.1"));
        // The track label slides between a local y of about 342 and about 418 over 5 s.
        Transform notifier = Find<MusicNotifier>().transform;
        Assert.InRange(notifier.localPosition.y, 339f, 345f);
        Run("wait 5");
        Assert.InRange(notifier.localPosition.y, 415f, 421f);

        // This waits up to 30 s for the first track to give way to another one that is playing.
        // Each N press then switches to a clip different from the one before.
        for (int i = 0; i < 30 && music.clip.name == first; i++)
        {
            Run("wait 1");
        }
        Assert.NotEqual(first, music.clip.name);
        Assert.True(music.isPlaying);

        for (int i = 0; i < 8; i++)
        {
            string last = music.clip.name;
            Run("key N");
            Assert.NotEqual(last, music.clip.name);
        }
    }
}

public class SpeedPowerupJobTest : HostTest
{
    [Fact]
    public void PickingItUpRaisesTheSpeedAlongItsCurveAndSpawnsItsEffect()
    {
        StartRound();
        // The far pickup is never reached and is only watched for its spinner turning and its
        // highlighter moving. The near one at z 6 is collected within 1.1 s.
        Transform far = Spawn("SpeedPowerup", 8f, 60f);
        Transform spinner = System.Array.Find(far.GetComponentsInChildren<Transform>(), t => t.name == "Spinner");
        Transform highlighter = System.Array.Find(far.GetComponentsInChildren<Transform>(), t => t.name == "Highlighter");
        Quaternion spin = spinner.localRotation;
        float height = highlighter.localPosition.y;
        Transform near = Spawn("SpeedPowerup", 0f, 6f);
        float speed = Runner.RunSpeed;

        Run("wait 1.1");
        Assert.False(near.gameObject.active);
        Assert.True(Runner.RunSpeed > speed + 3f);
        Assert.NotNull(Find<ParticleSystem>("SpeedEffect(Clone)"));
        Assert.NotEqual(spin, spinner.localRotation);
        Assert.NotEqual(height, highlighter.localPosition.y);

        // Three seconds after the pickup, the speed has eased back to within 0.2 above its
        // starting value.
        Run("wait 3");
        Assert.InRange(Runner.RunSpeed, speed, speed + 0.2f);
    }
}

public class EffectsJobTest : HostTest
{
    [Fact]
    public void ParticlesFollowTheSpeedTheFpsShowsAndTheTrailLogsItsFields()
    {
        StartRound();
        ParticleSystem power = Runner.particleSystem;
        ParticleSystem wind = Find<WindParticleController>().particleSystem;
        // After the pickup, both the runner's particle emission rate and the wind's rise by more
        // than 10. The FPS label shows a 16.7 ms frame, or 60 FPS.
        float powerRate = power.emissionRate, windRate = wind.emissionRate;
        Spawn("SpeedPowerup", 0f, 6f);
        string status = Run("wait 1.3");
        Assert.True(power.emissionRate > powerRate + 10f);
        Assert.True(wind.emissionRate > windRate + 10f);
        Assert.Contains("FPS Display=\"16.7ms 60.00FPS\"", status);

        Assert.DoesNotContain("\n\n", Log.ToString());
        Run("wait 4");
        // Reflection lists every instance field of TrailRenderer, public or not. Within 4 s the
        // log must hold their names one per line, ending in a blank line, and before that the log
        // held no blank line at all.
        System.Reflection.FieldInfo[] fields = typeof(TrailRenderer).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        Assert.NotEmpty(fields);
        Assert.Contains("\n" + string.Join("\n", System.Array.ConvertAll(fields, f => f.Name)) + "\n\n", Log.ToString());
    }
}

public class AnalyticsJobTest : HostTest
{
    [Fact]
    public void RoundAndSessionTimesAreSentAtQuit()
    {
        StartRound();
        // The round is restarted with R before quitting. Quit logs one analytics line with the
        // round and session times, each to two decimals.
        Run("wait 2", "key R", "wait 1");
        Assert.Equal("ended", Run("quit"));
        Assert.Matches(@"Lumos: sent RoundTime=\d+\.\d\d, SessionTime=\d+\.\d\d", Log.ToString());
    }
}

public class SharingJobTest : HostTest
{
    [Fact]
    public void TheShareButtonsStayHiddenButTheirHandlersPostTheScore()
    {
        StartRound();
        Run("wait 1");
        Runner.GetComponent<Health>().Kill(null);
        Assert.Contains("GameOverMenu [Restart Options Highscores]", Run("wait 2.5"));
        // A hidden button cannot be clicked, and Run reports that instead.
        Assert.Equal("no button Tweet is shown", Run("click Tweet"));

        // FindObjectsOfTypeAll also returns inactive objects, so the hidden share buttons can be
        // found and switched on with all their children.
        foreach (Button button in (Button[])Resources.FindObjectsOfTypeAll(typeof(Button)))
        {
            if (button.name == "Tweet" || button.name == "Facebook")
            {
                button.gameObject.SetActiveRecursively(true);
            }
        }
        Run("click Tweet", "click Facebook");
        // Each handler logs the floor of the current score, which must be above zero after the
        // round.
        int score = Mathf.FloorToInt(ScoreManager.Instance.Score);
        Assert.True(score > 0);
        Assert.Contains("Twitter: would post a score of " + score, Log.ToString());
        Assert.Contains("Facebook: would post a score of " + score, Log.ToString());
    }
}

public class CollisionDelegateJobTest : HostTest
{
    [Fact]
    public void ASubscriberHearsEachTriggerAndCollisionPhase()
    {
        StartRound();
        CollisionDelegate events = Runner.GetComponent<CollisionDelegate>();
        // A set keeps each distinct phase once, however many frames repeat it. The final sorted
        // list therefore holds exactly the six phase names.
        var heard = new System.Collections.Generic.HashSet<string>();
        events.OnTriggerEntered += other => heard.Add("trigger enter " + other.name);
        events.OnTriggerStayed += other => heard.Add("trigger stay " + other.name);
        events.OnTriggerExited += other => heard.Add("trigger exit " + other.name);
        events.OnCollisionEntered += collision => heard.Add("collision enter " + collision.collider.name);
        events.OnCollisionStayed += collision => heard.Add("collision stay " + collision.collider.name);
        events.OnCollisionExited += collision => heard.Add("collision exit " + collision.collider.name);

        // Within 2 s the runner reaches the goal at z 5 and passes through it, producing trigger
        // enter, stay and exit.
        Spawn("Goal", 0f, 5f);
        Run("wait 2");
        // A new GameObject starts at the origin, overlapping the runner, so the rock gives
        // collision enter and stay. Moving it to x 10 gives the exit.
        var rock = new GameObject("Rock");
        rock.AddComponent<SphereCollider>().radius = 0.3f;
        rock.AddComponent<Rigidbody>();
        Run("wait 0.1");
        rock.transform.position = new Vector3(10f, 0f, 0f);
        Run("wait 0.1");

        Assert.Equal(new[]
        {
            "collision enter Rock", "collision exit Rock", "collision stay Rock",
            "trigger enter Goal(Clone)", "trigger exit Goal(Clone)", "trigger stay Goal(Clone)"
        }, System.Linq.Enumerable.OrderBy(heard, s => s));
    }
}

using UnityEngine;
using Xunit;

public class LaunchJobTest : HostTest
{
    [Fact]
    public void LogosThenLoadingThenTheLowQualityField()
    {
        Assert.Contains("Logo1=\"Logo 1\"", Run("wait 1"));
        string secondLogo = Run("wait 1.5");
        Assert.Contains("Logo2=\"Logo 2\"", secondLogo);
        Assert.DoesNotContain("Logo1", secondLogo);
        Assert.Contains("LoadingLabel=\"Loading...\"", Run("wait 1.2"));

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
        string fading = Run("wait 4.9");
        UISprite fade = Find<UISprite>("Fade");
        Assert.InRange(fade.alpha, 0.05f, 0.95f);
        Assert.DoesNotContain("MainMenu", fading);

        Assert.Contains("MainMenu [Play Highscores Options Unlock]", Run("wait 1"));
        Assert.Equal(0f, fade.alpha);
        Assert.Contains("Leaderboard sign-in refused", Log.ToString());
        Assert.Equal(768, Find<UIRoot>().manualHeight);
        Assert.Equal("Menu_hd", Find<UIAtlas>("Menu_rf").replacement.name);
    }
}

public class FirstPlayJobTest : HostTest
{
    [Fact]
    public void TheFirstPlayShowsTheInstructionsOnce()
    {
        Assert.Contains("Instruction [Continue]", Run("wait 6", "click Play"));
        Assert.Contains("MainMenu [", Run("click Continue"));
        Assert.Contains("InGame [Pause Unlock]", Run("click Play", "wait 1"));
        Assert.Equal(1f, Time.timeScale);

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
        Transform[] segments = System.Array.FindAll(FindAll<Transform>(), t => t.name == "Segment(Clone)");
        Transform front = System.Array.Find(segments, t => t.position.z < 50f);
        float speed = Runner.RunSpeed;
        Run("wait 17");
        Assert.True(Runner.RunSpeed > speed);
        Assert.InRange(Runner.transform.position.z, -0.5f, 0.5f);
        Assert.InRange(front.position.z, 150f, 200f);
        Assert.All(segments, t => Assert.True(t == front || t.position.z < 100f));

        Run("axis 1", "wait 1");
        float right = Runner.transform.position.x;
        Assert.True(right > 1f);
        Run("axis -1", "wait 1");
        Assert.True(Runner.transform.position.x < right);
        Run("axis 0", "wait 1");
        float x = Runner.transform.position.x;
        Run("key Q", "wait 0.5");
        Assert.InRange(Runner.transform.position.x, x - 2.2f, x - 1.8f);
        Run("key E", "wait 0.5");
        Assert.InRange(Runner.transform.position.x, x - 0.2f, x + 0.2f);

        Run("key R");
        Assert.InRange(Runner.transform.position.magnitude, 0f, 0.1f);
        Assert.InRange(ScoreManager.Instance.Score, 0f, 1f);

        Host.Quit();
        Host = new Host("--platform", "IPhonePlayer");
        StartRound();
        Run("axis 1", "wait 1");
        Assert.InRange(Runner.transform.position.x, -0.01f, 0.01f);
        Run("tilt 0.5", "wait 1");
        Assert.True(Runner.transform.position.x > 1f);
    }
}

public class ShootJobTest : HostTest
{
    [Fact]
    public void ABallAppearsInHandAndAnUpwardDragShootsItTowardTheTargetItDamages()
    {
        StartRound();
        Assert.Empty(FindAll<Ball>());
        Run("wait 4.5");
        Ball ball = Assert.Single(FindAll<Ball>());
        Assert.Equal("BallSpawnPoint", ball.transform.parent.name);

        Health enemy = Spawn("EnemyRunStraight", 3f, 25f).GetComponent<Health>();
        Run("drag 0 0 0 100", "wait 0.5");
        Assert.Null(ball.transform.parent);
        Assert.True(ball.rigidbody.velocity.x > 0.5f);
        Run("wait 1.5");
        Assert.True(enemy.IsDead);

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
        Spawn("Goal", 0.6f, 20f);
        Run("drag 0 0 0 100");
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
        Transform first = ((System.Collections.Generic.List<Transform>)Get(manager, "spawned"))[0];
        Assert.True(first.position.z > 60f);
        manager.Despawn(first);
        manager.Set("spawnInterval", float.MaxValue);

        Transform straight = Spawn("EnemyRunStraight", 8f, 30f);
        Transform checker = Spawn("EnemyRunStraight", -8f, 30f);
        Spawn("Obstacle", -8f, 26f);
        Transform chaser = Spawn("EnemyRunAtPlayer", -6f, 60f);
        Run("wait 0.5");
        Assert.True(checker.position.z < straight.position.z - 1f);
        Assert.True(chaser.position.x > -6f);
        manager.Despawn(chaser);
        Run("wait 3");
        Assert.False(straight.gameObject.active);

        Run("wait 2");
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
        for (int i = 0; i < 40 && !health.IsDead; i++)
        {
            status = Run("wait 0.1");
        }
        Assert.True(health.IsDead);
        Assert.DoesNotContain("InGame", status);
        Assert.True(Vector3.Dot(Runner.transform.forward, Vector3.up) > 0.9f);
        Assert.DoesNotContain("GameOverMenu", Run("wait 0.5"));

        Assert.Contains("GameOverMenu [Restart Options Highscores]", Run("wait 1.2", "wait 1"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log.ToString(), "Screenshot: ldimage.png"));

        Assert.Contains("InGame [", Run("click Restart"));
        Assert.InRange(Runner.transform.position.magnitude, 0f, 0.1f);
        Assert.InRange(ScoreManager.Instance.Score, 0f, 1f);
        Assert.False(health.IsDead);
    }
}

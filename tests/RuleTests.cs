/*
 * These checks test single rules. Some build bare components on new GameObjects and step frames by
 * hand, while others start a full round on the host and reach private members by reflection. Each
 * class checks one rule and reads only the values that rule affects.
 */
using UnityEngine;
using Xunit;

public class HealthRuleTests : GameTest
{
    private static Health NewHealth()
    {
        // Reset is called explicitly to give the new component its starting health of 100.
        Health health = new GameObject("Target").AddComponent<Health>();
        health.Reset();
        return health;
    }

    [Fact]
    public void InvulnerabilityBlocksEveryDamageSharingAFlagUntilItRunsOut()
    {
        Health health = NewHealth();
        // Physical invulnerability blocks both Physical damage and Kill for 1 s, while Crash
        // damage still lands, taking 100 to 90. At a 1/60 s step, 61 frames run just past the 1 s.
        health.AddInvulnerability(DamageType.Physical, 1f);

        health.Damage(null, 10f, DamageType.Physical);
        health.Kill(null);
        Assert.Equal(100f, health.CurrentHealth);
        health.Damage(null, 10f, DamageType.Crash);
        Assert.Equal(90f, health.CurrentHealth);

        Host.Frames(61);
        Assert.False(health.IsInvulnerable);
        health.Damage(null, 10f, DamageType.Physical);
        Assert.Equal(80f, health.CurrentHealth);
    }

    [Fact]
    public void DeathComesOnceAndClampsHealthAtZero()
    {
        Health health = NewHealth();
        int deaths = 0, changes = 0;
        // A chain reaction: the death handler deals damage to the same object.
        health.OnDeath += (h, d) => { if (++deaths == 1) h.Damage(null, 10f, DamageType.Crash); };
        health.OnHealthChanged += (h, d) => changes++;

        // The first 150 takes health past zero, clamped at 0, and brings death. The handler's 10
        // and the second 150 cause neither another death nor a health-changed event, so changes
        // stays 1.
        health.Damage(null, 150f, DamageType.Crash);
        health.Damage(null, 150f, DamageType.Crash);

        Assert.True(health.IsDead);
        Assert.Equal(0f, health.CurrentHealth);
        Assert.Equal(1, deaths);
        Assert.Equal(1, changes);
    }
}

public class CharacterRuleTests : GameTest
{
    [Fact]
    public void AFallenCharacterIgnoresInputUntilReset()
    {
        // A disabled streamer with a world speed of -6 is all the character needs for the level to
        // carry it.
        new GameObject("Level").AddComponent<LevelStreamer>().Set("worldSpeed", -6f).enabled = false;
        Character character = new GameObject("Runner").AddComponent<Character>();
        int falls = 0;
        character.OnFellDown += () => falls++;

        // The second FallDown raises no second event. While fallen, Move, Turn, Dodge and
        // BodyCheck leave velocity and rotation unchanged. The only movement is one frame's carry
        // of -6 times deltaTime along z.
        character.FallDown();
        character.FallDown();
        Quaternion lying = character.transform.rotation;
        Engine.Frame();
        character.Move(Vector3.forward * 6f);
        character.Turn(30f);
        character.Dodge(Character.Direction.Left);
        character.BodyCheck();
        Engine.Frame();

        Assert.Equal(1, falls);
        Assert.Equal(Vector3.zero, character.Velocity);
        Vector3 carriedBack = new Vector3(0f, 0f, -6f * Time.deltaTime);
        Assert.Equal(carriedBack, character.transform.position);
        Assert.Equal(lying, character.transform.rotation);

        // After Reset, Move works again: a velocity of 12 along z moves the character ahead of
        // where the carry left it.
        character.Reset();
        character.Move(Vector3.forward * 12f);
        Assert.Equal(12f, character.Velocity.z);
        Assert.True(character.transform.position.z > carriedBack.z);
    }
}

public class MenuStackRuleTest : HostTest
{
    private static string ShownWindows()
    {
        // The names of the windows FindAll returns, joined with spaces.
        return string.Join(" ", System.Array.ConvertAll(FindAll<Window>(), w => w.name));
    }

    [Fact]
    public void OnlyTheTopWindowShowsAndPoppingTheLastOneThrows()
    {
        Run("wait 6");
        MenuManager menus = MenuManager.Instance;
        // Only the top of the stack shows. ChangeWindow leaves InGame as the single window, and
        // popping it throws yet still hides it.
        menus.PushWindow(MenuManager.MenuState.Options);
        menus.PushWindow(MenuManager.MenuState.Credits);
        Assert.Equal("Credits", ShownWindows());
        menus.PopWindow();
        Assert.Equal("Options", ShownWindows());
        menus.ChangeWindow(MenuManager.MenuState.InGame);
        Assert.Equal("InGame", ShownWindows());
        Assert.Throws<System.InvalidOperationException>(() => menus.PopWindow());
        Assert.Equal("", ShownWindows());

        menus.ChangeWindow(MenuManager.MenuState.MainMenu);
        menus.PushWindow(MenuManager.MenuState.Options);
        // CloseAll hides every window. A state with no window registered makes ChangeWindow throw
        // KeyNotFoundException.
        menus.CloseAll();
        Assert.Equal("", ShownWindows());
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => menus.ChangeWindow(MenuManager.MenuState.AuthenticateGamecenter));
    }
}

public class ShotRuleTest : HostTest
{
    private static Vector3 Force(float x, float y)
    {
        // This invokes the private CalculateShotForce with a drag vector.
        return (Vector3)typeof(BallShotController).GetMethod("CalculateShotForce", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(Runner.GetComponent<BallShotController>(), new object[] { new Vector2(x, y) });
    }

    [Fact]
    public void TheShotStrengthIsClampedBetweenItsLimits()
    {
        StartRound();
        Run("wait 4.5");
        // A drag length of 0.5 gives the minimum of 2. The drag (3.6, 4.8) has length sqrt(12.96 +
        // 23.04) = 6 and passes through unchanged. A drag of 500 is capped at 10.
        Assert.Equal(2f, Force(0f, 0.5f).magnitude, 3);
        Assert.Equal(6f, Force(3.6f, 4.8f).magnitude, 3);
        Assert.Equal(10f, Force(0f, 500f).magnitude, 3);
    }

    [Fact]
    public void AimAssistWeighsDistanceByPriorityAndSkipsNegativeOnes()
    {
        StartRound();
        Run("wait 4.5");
        // The short wait lets the two enemies register as targets. Under the starting priorities
        // the nearer left enemy pulls the shot to negative x, while a priority of 4 on the far one
        // pulls it right.
        AimTarget near = Spawn("EnemyRunStraight", -4f, 30f).GetComponent<AimTarget>();
        AimTarget far = Spawn("EnemyRunStraight", 4f, 45f).GetComponent<AimTarget>();
        Run("wait 0.05");
        Assert.True(Force(0f, 100f).x < 0f);
        far.Priority = 4f;
        Assert.True(Force(0f, 100f).x > 0f);
        // A negative priority removes a target, while a priority of 0 still counts. With both
        // negative there is no aim assist, and x stays 0.
        far.Priority = -1f;
        near.Priority = 0f;
        Assert.True(Force(0f, 100f).x < 0f);
        near.Priority = -1f;
        Assert.Equal(0f, Force(0f, 100f).x, 3);
    }
}

public class LevelStreamerRuleTest : HostTest
{
    [Fact]
    public void ARecycledSegmentCarriesTheOvershootSoTheSpacingStaysExact()
    {
        StartRound();
        Run("wait 20");
        // After 20 s the three segments are sorted by z. The lowest has passed behind zero, and
        // each gap is exactly 100, to three places.
        float[] z = System.Array.ConvertAll(System.Array.FindAll(FindAll<Transform>(), t => t.name == "Segment(Clone)"), t => t.position.z);
        System.Array.Sort(z);
        Assert.True(z[0] < 0f);
        Assert.Equal(100f, z[1] - z[0], 3);
        Assert.Equal(100f, z[2] - z[1], 3);
    }
}

public class GuiRuleTest : HostTest
{
    [Fact]
    public void ASmallScreenGetsTheSdAtlasAndItsOwnHeight()
    {
        Run("wait 1");
        // The screen is shrunk to 480 by 320 before the GUI is set up. That gives a root height of
        // 320 and the sd atlas, in place of 768 and hd.
        Screen.width = 480;
        Screen.height = 320;
        Run("wait 5");
        Assert.Equal(320, Find<UIRoot>().manualHeight);
        Assert.Equal("Menu_sd", Find<UIAtlas>("Menu_rf").replacement.name);
    }
}

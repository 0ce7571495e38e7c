using UnityEngine;
using Xunit;

public class HealthRuleTests : GameTest
{
    private static Health NewHealth()
    {
        Health health = new GameObject("Target").AddComponent<Health>();
        health.Reset();
        return health;
    }

    [Fact]
    public void InvulnerabilityBlocksEveryDamageSharingAFlagUntilItRunsOut()
    {
        Health health = NewHealth();
        health.AddInvulnerability(DamageType.Physical, 1f);

        health.Damage(null, 10f, DamageType.Physical);
        health.Kill(null);
        Assert.Equal(100f, health.CurrentHealth);
        health.Damage(null, 10f, DamageType.Crash);
        Assert.Equal(90f, health.CurrentHealth);

        Frames(61);
        Assert.False(health.IsInvulnerable);
        health.Damage(null, 10f, DamageType.Physical);
        Assert.Equal(80f, health.CurrentHealth);
    }

    [Fact]
    public void DeathComesOnceAndClampsHealthAtZero()
    {
        Health health = NewHealth();
        int deaths = 0, changes = 0;
        health.OnDeath += (h, d) => deaths++;
        health.OnHealthChanged += (h, d) => changes++;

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
        new GameObject("Level").AddComponent<LevelStreamer>().enabled = false;
        Character character = new GameObject("Runner").AddComponent<Character>();
        int falls = 0;
        character.OnFellDown += () => falls++;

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
        Assert.Equal(Vector3.zero, character.transform.position);
        Assert.Equal(lying, character.transform.rotation);

        character.Reset();
        character.Move(Vector3.forward * 6f);
        Assert.Equal(6f, character.Velocity.z);
        Assert.True(character.transform.position.z > 0f);
    }
}

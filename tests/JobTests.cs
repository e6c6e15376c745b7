/*
 * Drives the built scene through PlayerLoop.Frame and checks positions, angles and CharacterInfo
 * lives after set frame counts of 0.02 s each. xUnit makes a new JobTests per test, so the
 * constructor rebuilds the arena, clearing scene, input and time, and resets the lives, which
 * Build leaves alone.
 */
using System;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they stay in one class and run one at a time.
public class JobTests
{
    public JobTests()
    {
        Arena.Build();
        CharacterInfo.playerLife = 10;
        CharacterInfo.bossLife = 50;
    }

    static Transform Player => Arena.player.transform;
    static BossAbilities Boss => Arena.boss.GetComponent<BossAbilities>();

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
        Assert.Equal(expected.z, actual.z, 2);
    }

    static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++) PlayerLoop.Frame(keys);
    }

    [Fact]
    public void MovementWalksTurnsAndStepsAndStandsWithNoKey()
    {
        Play(50, KeyCode.W);
        Play(10, KeyCode.E);
        Play(20, KeyCode.Q);
        Play(50);
        Near(new Vector3(-1, 1, -2), Player.position);
        Play(20, KeyCode.A);
        Play(40, KeyCode.D);
        Play(1);
        Assert.Equal(30, Player.eulerAngles.y, 2);
    }

    [Fact]
    public void DashCarriesFurtherAndOnlyOnceInASecond()
    {
        Play(1, KeyCode.W, KeyCode.LeftShift);
        Play(49, KeyCode.W);
        float once = Player.position.z;
        Assert.True(once > -7 + 10);
        Arena.Build();
        Play(1, KeyCode.W, KeyCode.LeftShift);
        Play(10, KeyCode.W);
        // With the dash at frame 0 and a second one 11 frames (0.22 s) later, the run still totals
        // 50 frames, so matching the first run's z, which passed −7 + 10, shows the second dash
        // was ignored.
        Play(1, KeyCode.W, KeyCode.LeftShift);
        Play(38, KeyCode.W);
        Assert.Equal(once, Player.position.z, 3);
    }

    [Fact]
    public void JumpLiftsFromTheGroundOnlyAndLands()
    {
        var body = Arena.player.GetComponent<Rigidbody>();
        Play(1, KeyCode.Space);
        Play(10);
        Assert.True(Player.position.y > 2);
        float rising = body.velocity.y;
        Play(1, KeyCode.Space);
        // Gravity alone lowers velocity.y by 9.81 × 0.02 ≈ 0.196 a frame, so a lower value shows
        // the mid-air Space added no lift.
        Assert.True(body.velocity.y < rising);
        Play(100);
        // The ground's top is y 0 and the player is 2 tall, so landed means a centre at 1.
        Assert.Equal(1, Player.position.y, 3);
        Play(1, KeyCode.Space);
        Play(10);
        Assert.True(Player.position.y > 2);
    }

    [Fact]
    public void PlayerMovementMovesFacesAndSprints()
    {
        Arena.Build(playerMovement: true);
        Play(25, KeyCode.D);
        Assert.Equal(10, Player.position.x, 3);
        Assert.Equal(90, Player.eulerAngles.y, 2);
        Play(1, KeyCode.W, KeyCode.LeftShift);
        Play(20, KeyCode.W);
        // Expects the Shift frame at the walking 0.4 and then 1.2 a frame for 20 frames: −7 + 0.4
        // + 24 = 17.4.
        Assert.Equal(-7 + 0.4f + 20 * 1.2f, Player.position.z, 3);
        Assert.Equal(0, Player.eulerAngles.y, 2);
        Play(20, KeyCode.W);
        float z = Player.position.z;
        Play(10, KeyCode.W);
        // 4 in 10 frames is walking speed again, so the sprint is over within 41 frames of Shift.
        Assert.Equal(z + 4, Player.position.z, 3);
    }

    [Fact]
    public void SwordSweepsHitsTheBossOnceAndComesBack()
    {
        var sword = Arena.player.GetComponent<PlayerAbilities>().playerSwordParent.transform;
        Play(40, KeyCode.W);
        Play(1);
        Play(1, KeyCode.Mouse0);
        // 90 frames (1.8 s) after the click, counting its frame, the sword points back and has hit
        // once for 5; a frame later it faces forward.
        Play(89);
        Near(new Vector3(0, 0, -1), sword.forward);
        Assert.Equal(45, CharacterInfo.bossLife);
        Play(1);
        Near(new Vector3(0, 0, 1), sword.forward);
        // The boss's own sword rises into the boss at 3 s.
        Play(30);
        // By 162 frames (3.24 s) that has happened, and the boss's life must still be 45.
        Assert.Equal(45, CharacterInfo.bossLife);
    }

    [Fact]
    public void BossTurnsToFaceThePlayer()
    {
        Play(25, KeyCode.E);
        Play(1);
        var d = Player.position - Arena.boss.transform.position;
        Assert.Equal(Math.Atan2(d.x, d.z) * 180 / Math.PI, Arena.boss.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void CameraTurnsToThePlayer()
    {
        Play(25, KeyCode.Q);
        Play(1);
        var d = Player.position - Arena.camera.transform.position;
        // eulerAngles gives 0 to 360, so after Q the negative atan2 needs 360 added: −30° reads as
        // 330°.
        Assert.Equal(360 + Math.Atan2(d.x, d.z) * 180 / Math.PI, Arena.camera.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void BossChargesWithASpinningSword()
    {
        var sword = Boss.sword.transform;
        // At 3 s the sword is hidden; by 3.2 s it is up at y 2 and turning; by 5.2 s it is hidden
        // again, the boss is past z −3 and the player has lost 3.
        Play(150);
        Assert.True(sword.position.y < -10);
        Play(10);
        Assert.Equal(2, sword.position.y, 2);
        float yaw = sword.eulerAngles.y;
        Play(30);
        Assert.NotEqual(yaw, sword.eulerAngles.y);
        Play(70);
        Assert.True(sword.position.y < -10);
        Assert.True(Arena.boss.transform.position.z < -3);
        Assert.Equal(7, CharacterInfo.playerLife);
    }

    [Fact]
    public void SquaresLeaveTheMarkersAndFlyOutward()
    {
        Play(1);
        var square = Boss.fourSquares[0].transform;
        while (square.position.y < -10) Play(1);
        Assert.InRange(Time.time, 10, 15.02);
        var ring = Boss.fourSquaresOT[0].parent.parent.parent.position;
        for (int i = 0; i < 4; i++) {
            var t = Boss.fourSquares[i].transform;
            // Markers sit 3 units from the ring centre, so a square at ring + (3, 0, 0) must face
            // (1, 0, 0).
            Near((t.position - ring) * (1 / 3f), t.forward);
        }
        int life = CharacterInfo.playerLife;
        Player.position = square.position + square.forward * 20;
        Play(51);
        Near(square.forward * 30, square.GetComponent<Rigidbody>().velocity);
        Play(50);
        Assert.Equal(life - 2, CharacterInfo.playerLife);
    }

    [Fact]
    public void ExplosionGrowsOuterThenInnerAndHitsOnce()
    {
        Play(1);
        Transform outer = Boss.outerExplosion.transform, inner = Boss.innerExplosion.transform;
        // The player stays 8 units from the boss, out of its sword's reach.
        void Follow()
        {
            // With the boss centre at y 2, y −1 puts the player's centre at 1, on the ground.
            Player.position = Arena.boss.transform.position + new Vector3(0, -1, -8);
            Play(1);
        }
        while (outer.position.y < -1) Follow();
        Assert.InRange(Time.time, 10, 12.02);
        Assert.Equal(Arena.boss.transform.position.x, outer.position.x);
        while (outer.localScale.x < 20) Follow();
        Assert.Equal(1, inner.localScale.x);
        while (inner.localScale.x < 20) Follow();
        Assert.Equal(Arena.boss.transform.position.z, inner.position.z);
        Follow();
        Assert.Equal(-20, outer.position.y);
        Assert.Equal(-20, inner.position.y);
        Assert.Equal(5, CharacterInfo.playerLife);
    }

    [Fact]
    public void RingSpins()
    {
        Play(50);
        // One second of spin turns the ring 3.125° about y.
        Assert.Equal(3.125, Boss.fourSquaresOT[0].parent.parent.parent.localEulerAngles.y, 3);
    }

    [Fact]
    public void BossLeavesTheSceneBelowZeroLife()
    {
        // Zero life keeps the boss; only −1 removes it.
        CharacterInfo.bossLife = 0;
        Play(1);
        Assert.Contains(Arena.boss, PlayerLoop.scene);
        CharacterInfo.bossLife = -1;
        Play(1);
        Assert.DoesNotContain(Arena.boss, PlayerLoop.scene);
    }
}

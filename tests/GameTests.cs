/*
 * Each test gets a fresh scene from Scene.Build, since xUnit creates a new class instance per test
 * and Build begins by clearing the engine's static state through Engine.NewScene. The tests call
 * the same control and view methods that the example's commands call. Time passes only inside
 * Engine.Run, in frames of 0.02 s, and after each run the tests check the lion's position, facing,
 * animation clip and sound, the camera and the prey. AssertRestsOnTheGround is the shared check
 * that the lion has settled.
 */
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so these tests must not run in parallel.
public class GameTests
{
    Scene scene = Scene.Build();
    Transform Lion => scene.audio.transform;
    string Clip => Lion.GetComponent<Animation>().current;
    AudioSource Sound => scene.audio.lionAudioSource;

    /// <summary>
    /// Runs 50 frames, takes the lion's height, runs 50 more and requires the very same height,
    /// lying between 0 and the controls' grounded distance.
    /// </summary>
    void AssertRestsOnTheGround()
    {
        Engine.Run(1);
        var rest = Lion.position.y;
        Engine.Run(1);
        Assert.Equal(rest, Lion.position.y);
        Assert.InRange(rest, 0, scene.controls.moveSetting.distToGrounded);
    }

    [Fact]
    public void StickRunsAndStopsTheLionAndTheKeyboardTurnsIt()
    {
        // Released before the controls start, the stick leaves the lion still.
        scene.controls.Move(new Vector2(0, 1));
        // Half a second is 25 frames of 0.02 s.
        Engine.Run(0.5f);
        scene.controls.MoveEnd();
        Engine.Run(1);
        Assert.Equal(Vector3.zero, Lion.position);
        scene.controls.Move(new Vector2(0, 1));
        Engine.Run(0.5f);
        Assert.True(Lion.position.z > 5);
        Assert.Equal("Goat_run", Clip);
        // Running off a ledge, it falls back to the ground.
        Lion.position += Vector3.up;
        AssertRestsOnTheGround();

        scene.controls.MoveEnd();
        var stop = Lion.position;
        Engine.Run(2);
        // Vector3 has no Equals of its own here, so this compares the fields exactly and any drift
        // after the release fails.
        Assert.Equal(stop, Lion.position);
        Assert.Equal("goat_ideal", Clip);

        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Assert.Equal(stop, Lion.position);
        Assert.True(Lion.forward.x > 0.5f);
        Assert.Equal("Goat_walk", Clip);
    }

    [Fact]
    public void JumpAxisLiftsTheLionWithTheRunSoundUntilReleased()
    {
        Engine.Run(1.2f);
        Input.SetAxis("Jump", 1);
        Engine.Run(0.1f);
        Assert.True(Lion.position.y > 0);
        Assert.Equal("run", Sound.clip.name);
        Assert.True(Sound.isPlaying);
        Assert.Equal("Goat_attack", Clip);

        Input.SetAxis("Jump", 0);
        AssertRestsOnTheGround();
    }

    [Fact]
    public void AttackCatchesPreyInReachAndFarFromPreyJumps()
    {
        Engine.Run(1.2f);
        scene.controls.Attack_2(null);
        // The deer, 4 units from the lion at the origin, is within the reach of 6 and destroyed,
        // so it compares equal to null; the pig at 15 and the dog at 30 stay.
        Assert.True(scene.prey[0] == null);
        Assert.False(scene.prey[1] == null || scene.prey[2] == null);
        Assert.Equal("roar", Sound.clip.name);
        Assert.True(Sound.isPlaying);

        // Ignored while the attack clip plays; after it, the nearest prey is out of reach.
        scene.controls.Attack_2(null);
        Engine.Run(1);
        Assert.Equal(0, Lion.position.y);
        scene.controls.Attack_2(null);
        Engine.Run(0.5f);
        Assert.True(Lion.position.y > 0);

        scene.controls.Attack_2_done(null);
        AssertRestsOnTheGround();

        // With no prey left the press jumps too.
        Object.Destroy(scene.prey[1]);
        Object.Destroy(scene.prey[2]);
        scene.controls.Attack_2(null);
        Engine.Run(0.5f);
        Assert.True(Lion.position.y > 0);
    }

    [Fact]
    public void SprintDoublesTheWalkOnlyWithARunEarned()
    {
        scene.controls.Move(new Vector2(0, 0.4f));
        Engine.Run(1.2f);
        float Walked()
        {
            var z = Lion.position.z;
            Engine.Run(0.5f);
            return Lion.position.z - z;
        }
        var walk = Walked();
        scene.controls.Race1();
        // The third argument rounds both distances to 3 decimal places before comparing.
        Assert.Equal(walk, Walked(), 3);

        scene.controls.updateRace();
        scene.controls.Race1();
        Assert.Equal(2 * walk, Walked(), 3);

        // The sprint uses the run up: after it ends the next press walks.
        Engine.Run(8);
        scene.controls.Race1();
        Assert.Equal(walk, Walked(), 3);
    }

    [Fact]
    public void ViewsFlyTheCameraToTheMountsAndCrocodiles()
    {
        void FliesTo(Transform target)
        {
            Engine.Run(2);
            // Flying_Camera closes 5 × 0.02 = 0.1 of the remaining gap each frame, so after 100
            // frames 0.9^100 ≈ 0.000027 of it is left; from mount 1 to mount 2, about 10.6 units
            // apart, that leaves about 0.0003, well under 0.01.
            Assert.True(Vector3.Distance(scene.camera.position, target.position) < 0.01f);
        }
        var mounts = scene.views.targetCam;
        scene.views.next();
        // The camera is built at mount 0's position, and one next moves it to mount 1.
        FliesTo(mounts[1]);
        // next at the third view and prev at the first change nothing.
        scene.views.next();
        scene.views.next();
        FliesTo(mounts[2]);
        scene.views.prev();
        scene.views.prev();
        scene.views.prev();
        FliesTo(mounts[0]);

        scene.views.croco_p();
        FliesTo(GameObject.FindGameObjectWithTag("1").transform);
        scene.views.croco();
        FliesTo(GameObject.FindGameObjectWithTag("2").transform);
    }

    [Fact]
    public void TimelinePlaysTheRunningSoundWithLoopOff()
    {
        scene.controls.Move(new Vector2(0, 1));
        Engine.Run(1.2f);
        Assert.False(Sound.isPlaying);
        scene.audio.playSoundByTimeLine();
        Assert.Equal("run", Sound.clip.name);
        Assert.True(Sound.isPlaying);
        Assert.False(Sound.loop);
    }
}

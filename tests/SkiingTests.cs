/*
 * Drives whole races on Track0 through the game's own input, physics and managers, and checks what
 * the player would see: the start delay, speed, braking, the speed label, snow, falls and
 * respawns. Race clears the host and boots the game, sets the control scheme and online mode, then
 * loads the track, so one test can start several races in a row. Touch and Hit deliver touches and
 * collisions in the form the engine uses, and Brake builds the brake buttons the race screen
 * reads.
 */
using UnityEngine;
using Xunit;

public class SkiingTests : GameTest
{
    static Track Race(RunTimeData.eControl control)
    {
        // Clearing before Boot lets a test call Race twice, as the steering test does, without
        // objects left over from the first race.
        Host.Clear();
        Boot();
        RunTimeData.Instance.Control = control;
        RunTimeData.Instance.GameMod = RunTimeData.eGameMod.PLAYONLINE;
        Application.LoadLevel("Track0");
        Loaded();
        return TrackScene();
    }

    static void Touch(TouchPhase phase, float x, float y, float moveX = 0)
    {
        // Replaces every current touch with a single finger, id 1, whose movement this frame is
        // only along x, by moveX.
        Input.touches = new[] { new Touch { fingerId = 1, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(moveX, 0) } };
    }

    [Fact]
    public void SkierWaitsThreeSecondsThenSpeedsDownTheSlopeBrakesAndStops()
    {
        Track track = Race(RunTimeData.eControl.GYRO);
        track.Speed.AddComponent<SpeedDisplay>();
        track.Snow.AddComponent<SkiSnowParticle>();
        // 14 frames of 0.2 make 2.8 seconds, just short of the three-second wait in the test's
        // name, so the skier is still at z 0, the timer has not started and the speed label is
        // hidden.
        Frames(14, 0.2f);
        Assert.Equal(0f, track.Skier.transform.position.z);
        Assert.Equal(0f, TimerManager.Instance.ElaspedTime);
        Assert.False(track.Speed.activeSelf);

        Frames(400);
        Assert.True(TimerManager.Instance.ElaspedTime > 4f);
        Assert.True(track.Skier.transform.position.z > 30f);
        float schuss = track.Controller._currentSpeedFactor;
        Assert.True(schuss > 20f, "in schuss the skier passes the plain top speed of 20: " + schuss);
        // The label shows the speed factor times three, cut to an integer: a factor of 21.5 reads
        // "64 km/h".
        Assert.Equal((int)(schuss * 3) + " km/h", track.Speed.GetComponent<UILabel>().text);
        Assert.True(track.Snow.GetComponent<ParticleSystem>().emissionRate > 0);

        // A sideways tilt of 0.6 both turns the skier to a yaw between 1 and 180 degrees and,
        // within 50 frames, brakes below three quarters of the schuss speed.
        Input.acceleration = new Vector3(0.6f, 0, 0);
        Frames(50);
        Assert.True(track.Controller._currentSpeedFactor < schuss * 0.75f);
        Assert.InRange(track.Skier.transform.eulerAngles.y, 1f, 180f);

        // Crossing checkpoints 0, 1 and 2 finishes the race and adds SkierFinalController; the
        // snow is still on after ten 0.1 frames and switched off after twenty.
        track.Cross(0); track.Cross(1); track.Cross(2);
        Assert.NotNull(track.Skier.GetComponent<SkierFinalController>());
        Frames(10, 0.1f);
        Assert.True(track.Snow.activeSelf);
        Frames(10, 0.1f);
        Assert.False(track.Snow.activeSelf);
    }

    [Fact]
    public void SkierSteersWithTheSliderAndTheArrows()
    {
        Track track = Race(RunTimeData.eControl.SLIDER);
        StartRace();
        Touch(TouchPhase.Began, 100, 100);
        Host.Frame(0.02f);
        // The 50-unit drag to the right moves the slider button; after 25 held frames its local x
        // is 192 and the skier has turned into the 1 to 180 degree range.
        Touch(TouchPhase.Moved, 120, 100, 50);
        Host.Frame(0.02f);
        Touch(TouchPhase.Stationary, 120, 100);
        Frames(25);
        Assert.Equal(192f, GameObject.Find("Bar").transform.FindChild("Button").localPosition.x, 3);
        Assert.InRange(track.Skier.transform.eulerAngles.y, 1f, 180f);
        Touch(TouchPhase.Ended, 120, 100);
        Host.Frame(0.02f);
        Assert.False(GameObject.Find("Slider").transform.FindChild("Bar").gameObject.activeSelf);

        track = Race(RunTimeData.eControl.ARROWS);
        GameObject camera = Obj("UICamera");
        // The arrow controls need a UI camera before the race starts; the left arrow is then sized
        // 100 by 100 and placed at (200, 100) so the touch at that point lands on it.
        UICamera.mainCamera = camera.AddComponent<Camera>();
        StartRace();
        GameObject left = GameObject.Find("Arrow");
        left.GetComponent<UISprite>().width = left.GetComponent<UISprite>().height = 100;
        left.transform.position = new Vector3(200, 100, 0);
        Touch(TouchPhase.Stationary, 200, 100);
        Frames(25);
        // Holding left drives the emulated tilt below -2 and turns the skier the other way from
        // the gyro and slider cases, to a yaw between 180 and 359.
        Assert.True(ArrowController.Instance.getEmulatedGyro() < -2f);
        Assert.InRange(track.Skier.transform.eulerAngles.y, 180f, 359f);
    }

    static BrakeButton Brake(bool left)
    {
        // Left and right buttons differ only in _left; each needs a UISprite because the tests
        // read its sprite name and width.
        GameObject go = Obj(left ? "BrakeLeft" : "BrakeRight");
        go.AddComponent<UISprite>();
        BrakeButton brake = go.AddComponent<BrakeButton>();
        brake._left = left;
        return brake;
    }

    [Fact]
    public void BrakeButtonsSuitTheControls()
    {
        Race(RunTimeData.eControl.ARROWS);
        BrakeButton left = Brake(true), right = Brake(false);
        StartRace();
        Host.Frame(0.02f);
        // With arrows both buttons show "hardBrake" 270 wide; a Control change during the race is
        // picked up on the next frame, where the slider keeps only the right "brake" button and
        // the gyro hides both.
        Assert.True(left.gameObject.activeSelf && right.gameObject.activeSelf);
        Assert.Equal(new object[] { "hardBrake", 270 }, new object[] { left.GetComponent<UISprite>().spriteName, left.GetComponent<UISprite>().width });

        RunTimeData.Instance.Control = RunTimeData.eControl.SLIDER;
        Host.Frame(0.02f);
        Assert.False(left.gameObject.activeSelf);
        Assert.Equal("brake", right.GetComponent<UISprite>().spriteName);
        // Pressing the right button through OnPress sets OnBrake and starts audio whose name
        // contains "Turn".
        right.SendMessage("OnPress", true);
        Assert.True(BrakeManager.Instance.OnBrake);
        Assert.Contains("Turn", AudioController.playing);

        RunTimeData.Instance.Control = RunTimeData.eControl.GYRO;
        Host.Frame(0.02f);
        Assert.False(left.gameObject.activeSelf || right.gameObject.activeSelf);
    }

    static void Hit(Track track, int layer)
    {
        // Sends the collision straight to the skier with an obstacle on the given layer; layer 11
        // is the one these tests use to make the skier fall.
        GameObject obstacle = Obj("Obstacle");
        obstacle.layer = layer;
        track.Skier.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = obstacle.AddComponent<BoxCollider>() });
    }

    [Fact]
    public void AFallThrowsTheRagdollAndRespawnsAtTheLastCheckpoint()
    {
        Track track = Race(RunTimeData.eControl.GYRO);
        StartRace();
        track.Cross(0);
        Frames(150);
        // The hit comes 150 frames after checkpoint 0, so the respawn point is that checkpoint, at
        // z 50 to 51. The ragdoll flies back faster than 10 along -z while the model is hidden; 55
        // frames later the ragdoll is gone and the skier is back, upright, at a speed of 4 to 5.
        Hit(track, 11);
        GameObject ragdoll = GameObject.Find("ragdoll(Clone)");
        Assert.True(ragdoll.transform.FindChild("Bip001").GetComponent<Rigidbody>().velocity.z < -10f);
        Assert.False(track.Model.activeSelf);
        Frames(55);
        Assert.True(ragdoll == null);
        Assert.True(track.Model.activeSelf);
        Assert.InRange(track.Skier.transform.position.z, 50f, 51f);
        Assert.InRange(track.Skier.transform.eulerAngles.x, 0f, 0.1f);
        Assert.InRange(track.Controller._currentSpeedFactor, 4f, 5f);

        GameObject door = Obj("Door");
        Animator animator = door.AddComponent<Animator>();
        door.AddComponent<AnimateDoor>();
        GameObject side = Obj("Side", door);
        side.layer = LayerMask.NameToLayer("door");
        Frames(150);
        // Touching a door's side on the "door" layer is a fall too: the door animator gets "hit"
        // and the skier respawns at the same checkpoint.
        track.Skier.SendMessage("OnTriggerEnter", side.AddComponent<BoxCollider>());
        Assert.True(animator.GetBool("hit"));
        Frames(55);
        Assert.InRange(track.Skier.transform.position.z, 50f, 51f);

        track = Race(RunTimeData.eControl.GYRO);
        StartRace();
        // Falling before any checkpoint leaves no respawn point: after 30 frames the skier object
        // is gone and Track0 is still the loaded level.
        Hit(track, 11);
        Frames(30);
        Assert.True(track.Skier == null);
        Assert.Equal("Track0", Application.loadedLevelName);
    }

    [Fact]
    public void RespawnFallsBackToTheCheckpointBeforeOneJustPassed()
    {
        Track track = Race(RunTimeData.eControl.GYRO);
        StartRace();
        track.Cross(0);
        Frames(150);
        // Crossing checkpoint 1 just before the hit does not make it the respawn point; the skier
        // still returns at checkpoint 0's z of 50 to 51.
        track.Cross(1);
        Hit(track, 11);
        Frames(55);
        Assert.InRange(track.Skier.transform.position.z, 50f, 51f);
    }

    [Fact]
    public void ReleasingOneArrowUndoesItsTurnAndReleasingBothCentres()
    {
        GameObject go = Obj("Arrows");
        ArrowController arrows = go.AddComponent<ArrowController>();
        Boot();
        arrows.TouchLeft = true;
        Host.Frame(0.02f);
        arrows.Register(Obj("Arrow"));
        Frames(9);
        // Nine frames of holding left, after the arrow registers, bring the emulated tilt to
        // exactly -1; swapping to right gives 0.1 one frame later, and letting go of both gives
        // exactly 0.
        Assert.Equal(-1f, arrows.getEmulatedGyro(), 3);
        arrows.TouchLeft = false;
        arrows.TouchRight = true;
        Host.Frame(0.02f);
        Assert.Equal(0.1f, arrows.getEmulatedGyro(), 3);
        arrows.TouchRight = false;
        Host.Frame(0.02f);
        Assert.Equal(0f, arrows.getEmulatedGyro());
    }

    [Fact]
    public void SliderBrakesWhileAnyBrakeIsHeld()
    {
        Boot();
        RunTimeData.Instance.Control = RunTimeData.eControl.SLIDER;
        // Holds are counted: two presses need two releases, so after one release OnBrake is still
        // true and only the second turns it off.
        BrakeManager.Instance.OnBrake = true;
        BrakeManager.Instance.OnBrake = true;
        BrakeManager.Instance.OnBrake = false;
        Assert.True(BrakeManager.Instance.OnBrake);
        BrakeManager.Instance.OnBrake = false;
        Assert.False(BrakeManager.Instance.OnBrake);
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Simulation;
using Svelto.DataStructures;
using Svelto.Ticker;
using UnityEngine;
using Xunit;

public class MovementTests
{
    // One telemetry line of a movement scene: the time, where the robot is, its heading and speed, and the part's state.
    sealed class Sample
    {
        public float t, x, y, z, heading, speed;
        public string state;

        public float Value(string name)
        {
            return float.Parse(Regex.Match(state, Regex.Escape(name) + " (-?[0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }
    }

    static List<Sample> Samples(string output)
    {
        var samples = new List<Sample>();
        foreach (Match m in Regex.Matches(output, @"t=(\S+) \w+ at \((\S+), (\S+), (\S+)\) heading (\S+) speed (\S+); (.*)"))
        {
            float[] v = Enumerable.Range(1, 6).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
            samples.Add(new Sample { t = v[0], x = v[1], y = v[2], z = v[3], heading = v[4], speed = v[5], state = m.Groups[7].Value });
        }
        return samples;
    }

    static Sample At(List<Sample> samples, float t)
    {
        return samples.First(s => Mathf.Abs(s.t - t) < 0.01f);
    }

    [Fact]
    public void MechLegsWalkTurnStopAndJump()
    {
        string output = SceneRun.Output("legs", "wait 49\naxis Vertical 1 100\naxis Horizontal 1 50\nwait 75\nkey Space 20\nwait 80\n");
        List<Sample> s = Samples(output);
        // Forward at up to the legs' 4 m/s, the diagonal pairs stepping in turn.
        Assert.True(At(s, 3f).z > 5f && At(s, 3f).speed > 3.5f && Mathf.Abs(At(s, 3f).x) < 0.1f);
        Assert.Equal(2, At(s, 2.5f).Value("stepping"));
        // Turning on the spot, then standing still on all four legs.
        Assert.True(At(s, 4f).heading > 45f && At(s, 4f).z - At(s, 3f).z < 1.5f);
        Assert.True(At(s, 5.5f).speed < 0.05f && At(s, 5.5f).Value("planted") == 4);
        // The jump lifts it off on all legs, and it lands again.
        Assert.True(At(s, 6f).y > 2.5f && At(s, 6f).Value("jumping") == 4);
        Assert.Equal(0, s.Last().Value("jumping"));
        Assert.True(s.Last().Value("walk") > 10 && s.Last().Value("jump") == 4 && s.Last().Value("land") == 8);
        SceneRun.InOrder(output, "collided", "sfx_mech_crosshair_weapon_loop_t5 PlaySound", "sfx_mech_crosshair_weapon_begin_t5 PlaySound at Leg",
            "sfx_mech_crosshair_weapon_loop_t5 StopSound", "sfx_mech_crosshair_weapon_background_loop_t5 PlaySound", "sfx_mech_crosshair_weapon_background_loop_minigun_t5 PlaySound");
    }

    // The leg sounds take the tier of the legs that have a foot; with no legs left the walk loop stops on the tier it had.
    [Fact]
    public void LegSoundsFollowTheTierOfTheLegsWithFeet()
    {
        new GameObject("Camera").AddComponent<Camera>().tag = "MainCamera";
        var player = new MechLegSoundPlayer(new GameObject("Mech"));
        var legs = new FasterList<CubeMechLeg>();
        EngineLoop.Load(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                var leg = new GameObject("Leg").AddComponent<CubeMechLeg>();
                leg.tier = 6;
                leg.footIKTransform = new GameObject("Foot").transform;
                leg.footTransform = i < 2 ? leg.footIKTransform : null;
                legs.Add(leg);
            }
        });
        var output = new System.IO.StringWriter();
        System.IO.TextWriter original = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            player.UpdateFromLegs(legs);
            player.UpdateFromLegs(new FasterList<CubeMechLeg>());
        }
        finally
        {
            System.Console.SetOut(original);
            EngineLoop.Unload(true);
        }
        SceneRun.InOrder(output.ToString(), "sfx_mech_crosshair_weapon_loop_t5 PlaySound", "tx_mech_crosshair_weapon_burst_t5", "sfx_mech_crosshair_weapon_loop_t5 StopSound");
    }

    // In the air the legs turn a tilted robot back toward level, the same whichever way it leans.
    [Fact]
    public void InTheAirTheRobotLevelsFromEitherSide()
    {
        new GameObject("Camera").AddComponent<Camera>().tag = "MainCamera";
        var root = new GameObject("Mech");
        Rigidbody body = root.AddComponent<Rigidbody>();
        var controller = new MechLegController(root, new TargetEntryCache(), null, 1);
        MethodInfo stabilise = typeof(MechLegController).GetMethod("StabiliseInAir", BindingFlags.NonPublic | BindingFlags.Instance);
        float Pitch(float from)
        {
            Time.Reset();
            root.transform.rotation = Quaternion.Euler(from, 0f, 0f);
            body.angularVelocity = Vector3.zero;
            for (int i = 0; i < 25; i++)
            {
                stabilise.Invoke(controller, new object[] { 0.02f });
                body.Step(0.02f);
            }
            return Mathf.DeltaAngle(0f, root.transform.eulerAngles.x);
        }
        Assert.True(Pitch(20f) < 15f);
        Assert.Equal(-Pitch(-20f), Pitch(20f), 1);
        EngineLoop.Unload(true);
    }

    [Fact]
    public void LegCubesRunOnTheBlendOfTheirLightAndHeavyTuning()
    {
        List<Sample> s = Samples(SceneRun.Output("cubelegs", "wait 49\naxis Vertical 1 100\naxis Horizontal 1 75\nwait 100\n"));
        // 50 kg a leg, midway from 25 to 75: the ride height and top speed are the midpoints of light and heavy (1 and 2 m, 4 and 2 m/s).
        Assert.True(At(s, 1f).Value("grounded") == 4 && At(s, 1f).Value("height") > 1.3f && At(s, 1f).Value("height") <= 1.5f && At(s, 1f).speed < 0.05f);
        Assert.True(At(s, 3f).z > 4f && Mathf.Abs(At(s, 3f).speed - 3f) < 0.1f && Mathf.Abs(At(s, 3f).x) < 0.1f);
        // Turning stands and turns; with no input it stops turning.
        Assert.True(At(s, 4.5f).heading > 45f && At(s, 4.5f).z - At(s, 3f).z < 1f && s.Last().speed < 0.05f);
        Assert.True(Mathf.Abs(s.Last().heading - At(s, 5.5f).heading) < 3f);
    }

    [Fact]
    public void TracksDriveTurnAndLoseGripOnTheSlope()
    {
        List<Sample> s = Samples(SceneRun.Output("tracks", "wait 49\naxis Vertical 1 250\naxis Horizontal 1 75\nwait 25\n"));
        // Standing, the wheels grip with the stopped stiffness; moving with the moving one; on the 20 degree ramp less.
        Assert.Equal(0.15f, At(s, 1f).Value("grip"));
        Assert.True(At(s, 3f).Value("track rpm") > 100f && At(s, 3f).speed > 5f && At(s, 3f).Value("grip") == 0.05f);
        Assert.True(At(s, 6f).y > 2f && At(s, 6f).Value("grip") == 0.04f);
        // Turning drives the tracks against each other and steers their wheels; the other player's tank follows its packets,
        // its wheels steered about the point it turns around.
        Sample turning = At(s, 7f);
        Assert.True(turning.heading > 60f && Regex.IsMatch(turning.state, @"track rpm \d+/-\d+") && turning.Value("front wheel steer") == -45f);
        Assert.Contains(s, x => Regex.IsMatch(x.state, @"remote track rpm -?\d+/-?\d+, load \S+, front wheel steer -[1-9]"));
        Assert.True(At(s, 4f).Value("scroll") > 3f);
    }

    [Fact]
    public void SkisSteerAndTheOtherPlayersSkisEaseBack()
    {
        List<Sample> s = Samples(SceneRun.Output("skis", "wait 49\naxis Horizontal 1 45\nwait 125\n"));
        Assert.Equal(4, At(s, 1f).Value("skis grounded"));
        Assert.True(At(s, 1.5f).Value("steer") == 20f && At(s, 1.5f).Value("remote shown steer") == 20f);
        // 0.1 s after letting go both have come back 6 degrees at 60 a second, then stand straight.
        Assert.Equal(14f, At(s, 2f).Value("remote shown steer"));
        Assert.True(At(s, 2.5f).Value("steer") == 0f && At(s, 2.5f).Value("remote shown steer") == 0f);
        // Down the slope it turned right, its rear skis steering opposite to the front ones, and the sound follows the speed.
        Assert.True(At(s, 3f).heading > 20f && At(s, 3f).heading < 90f && At(s, 4.5f).z > At(s, 3f).z + 3f);
        Assert.True(At(s, 4.5f).Value("sound speed") > At(s, 1f).Value("sound speed"));
    }

    [Fact]
    public void MotorSpringAndSlapSoundsFollowTheWheels()
    {
        string output = SceneRun.Output("wheels", "wait 49\naxis Vertical 1 100\n");
        List<Sample> s = Samples(output);
        SceneRun.InOrder(output, "Enj_Motor_Wheels PlaySound", "LVL1_Spring PlaySound", "LVL2_Spring PlaySound", "Enj_Slap_Ring PlaySound",
            "Enj_Motor_Wheels StopSound");
        Assert.True(At(s, 1.5f).Value("motor accel") > 0.3f && At(s, 1.5f).Value("spring 1 press") > 0.5f && At(s, 1.5f).Value("rpm") > 30f);
        Assert.True(At(s, 2.5f).z > 2f && At(s, 2.5f).Value("wheels on ground") == 4);
        // The motor's accel follows the torque: at 0.3 of the throttle it is 0.3 of the full one.
        List<Sample> part = Samples(SceneRun.Output("wheels", "wait 49\naxis Vertical 0.3 100\n"));
        Assert.Equal(0.3f * At(s, 1.5f).Value("motor accel"), At(part, 1.5f).Value("motor accel"), 2);
    }

    // A wheel of a level without a spring (here 0) still counts towards the motor sound.
    [Fact]
    public void AWheelOfALevelWithoutASpringLeavesTheMotorSoundRunning()
    {
        GameObject robot = null;
        EngineLoop.Load(() =>
        {
            robot = new GameObject("WheelRobot");
            robot.AddComponent<Rigidbody>();
            CubeWheel wheel = new GameObject("Wheel").AddComponent<CubeWheel>();
            wheel.transform.SetParent(robot.transform, false);
            wheel.Level = 0;
            wheel.wheelCollider = wheel.gameObject.AddComponent<WheelCollider>();
            wheel.wheelCollider.motorTorque = wheel.maxTorque;
            robot.AddComponent<MachineMotorAudio>();
        });
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Frame();
        }
        float accel;
        Assert.True(Fabric.EventManager.Instance.parameters.TryGetValue((robot.transform.Find("Wheel Motor").gameObject, "Enj_Motor_Wheels", FabricAudio.accel), out accel));
        Assert.Equal(0.8f, accel, 3);
        EngineLoop.Unload(true);
    }

    [Fact]
    public void OverclockScalesTheRotorsTopSpeedsFromItsOwn()
    {
        List<Sample> s = Samples(SceneRun.Output("rotor", "wait 24\nkey O 1\nwait 23\nkey O 1\nwait 24\n"));
        Assert.Equal(new[] { 12f, 15f, 18f }, s.Take(3).Select(x => x.Value("rotor drive")));
        Assert.Equal(15f, s[2].Value("drag from"));
    }

    // Rows of legs take turns: the two diagonal pairs of a four-legged mech step one interval after the other.
    [Fact]
    public void GaitGroupsAlternateDiagonally()
    {
        new GameObject("Camera").AddComponent<Camera>().tag = "MainCamera";
        var root = new GameObject("Mech");
        var legs = new List<CubeMechLeg>();
        EngineLoop.Load(() =>
        {
            foreach (Vector3 at in new[] { new Vector3(-1f, 0f, 1f), new Vector3(1f, 0f, 1f), new Vector3(-1f, 0f, -1f), new Vector3(1f, 0f, -1f) })
            {
                var leg = new GameObject("Leg").AddComponent<CubeMechLeg>();
                leg.transform.SetParent(root.transform, false);
                leg.transform.localPosition = at;
                leg.footIKTransform = leg.footTransform = leg.actualFootTransform = new GameObject("Foot").transform;
                leg.footIKTransform.SetParent(leg.transform, false);
                leg.footMovementCurve = leg.footHeightCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
                leg.legEffects.effectsTransform = Enumerable.Range(0, 4).Select(i => new GameObject("Effect").transform).ToArray();
                leg.legEffects.particleSystems = Enumerable.Range(0, 4).Select(i => new ParticleSystem[0]).ToArray();
                legs.Add(leg);
            }
        });
        var gait = new CubeMechGaitController(root);
        foreach (CubeMechLeg leg in legs)
        {
            gait.AddLeg(leg);
            leg.GetLegState().isJumping = false;
            leg.GetLegState().SetContact(true);
            leg.GetLegState().AnklePosition = leg.transform.position + Vector3.forward;
        }
        Assert.Equal(new[] { 0, 1, 1, 0 }, legs.Select(l => l.GetStepState().stepIndex));
        // A group's turn comes every 0.25 s (a stride of 1 at the legs' top speed of 4).
        var stepping = new List<string>();
        var lifts = new List<float>();
        for (int i = 1; i <= 10; i++)
        {
            gait.Tick(0.05f);
            lifts.AddRange(legs.Where(l => l.GetStepState().isLifting && !l.GetStepState().isPlanted)
                .Select(l => l.GetFootPosition().y - l.animationHeight * l.footHeightCurve.Evaluate(l.GetStepState().GetProgress())));
            if (i % 5 == 0)
            {
                stepping.Add(string.Join("", legs.Select(l => l.GetStepState().isLifting ? "1" : "0")));
            }
        }
        // Each step lasts until the other group's turn; then that group lifts and the first lands.
        Assert.Equal(new[] { "0110", "1001" }, stepping);
        // A lifted foot rides the height curve above its (flat) way however many frames the step takes.
        Assert.True(lifts.Count > 0 && lifts.All(d => Mathf.Abs(d) < 0.001f), string.Join(" ", lifts));
        EngineLoop.Unload(true);
    }

    [Fact]
    public void TrackFrictionFallsWithSlopeAndRisesWhenStopped()
    {
        var friction = new TankTrackFriction
        {
            angleWithFullFriction = 30f, angleWithMinFriction = 60f, minFrictionScalar = 0.2f, movingRPMRatio = 0.1f,
            F_StiffnessFactorStopped = 0.3f, F_StiffnessFactorMoving = 0.1f, S_StiffnessFactorStopped = 0.5f, S_StiffnessFactorMoving = 0.2f,
        };
        float Forward(float slope, float rpm)
        {
            friction.CalculateSlopeScalar(Quaternion.Euler(slope, 0f, 0f) * Vector3.up);
            return friction.GetForwardWheelFrictionCurve(1f, rpm).stiffness;
        }
        // Stopped 0.3, moving 0.1, in between by the square of what is left below the moving ratio: (1 - 0.5)^2 of the way.
        Assert.Equal(new[] { 0.3f, 0.15f, 0.1f, 0.1f }, new[] { 0f, 0.05f, 0.1f, 0.8f }.Select(rpm => (float)System.Math.Round(Forward(0f, rpm), 4)));
        // Full grip up to 30 degrees, then down in a line to the least (0.2 of it) at 60 and beyond.
        Assert.Equal(new[] { 0.1f, 0.1f, 0.06f, 0.02f, 0.02f }, new[] { 10f, 30f, 45f, 60f, 80f }.Select(slope => (float)System.Math.Round(Forward(slope, 1f), 4)));
        friction.CalculateSlopeScalar(Quaternion.Euler(45f, 0f, 0f) * Vector3.up);
        Assert.Equal(0.5f * 0.6f, friction.GetSidewaysWheelFrictionCurve(1f, 0f).stiffness, 4);
        Assert.Equal(0.2f * 0.6f, friction.GetSidewaysWheelFrictionCurve(1f, 0.5f).stiffness, 4);
    }

    sealed class Ticks : ITicker
    {
        public void Add(ITickableBase tickable)
        {
        }
    }

    sealed class NoInput : IMachineControl
    {
        public float horizontalAxis => 0f;
        public float forwardAxis => 0f;
        public bool moveUpwards => false;
        public bool moveDown => false;
    }

    // A grounded ski drags against the robot's motion: from stopped to intended drag below the intended speed, from
    // intended to full drag up to the full speed; the light and heavy settings blend by the robot's mass between theirs.
    [Fact]
    public void SkiDragBlendsByMassAndSpeed()
    {
        var robot = new GameObject("SkiRobot");
        Rigidbody body = robot.AddComponent<Rigidbody>();
        CubeSki ski = null;
        EngineLoop.Load(() =>
        {
            ski = new GameObject("Ski").AddComponent<CubeSki>();
            ski.transform.SetParent(robot.transform, false);
            ski.transform.localPosition = new Vector3(0f, 0.3f, 0f);
            ski.lightMass = 100f;
            ski.heavyMass = 300f;
            ski.lightForces = new SkiForces { stopped = new Speed { drag = 10f }, intended = new Speed { drag = 20f }, full = new Speed { drag = 60f }, forwardFrictionPerMass = 0f };
            ski.heavyForces = new SkiForces { stopped = new Speed { drag = 30f }, intended = new Speed { drag = 60f }, full = new Speed { drag = 180f }, forwardFrictionPerMass = 0f };
        });
        var skis = new SkiManager();
        skis.InitialiseMachineSkis(body, new NoInput(), new Ticks());
        float Drag(float mass, float speed)
        {
            body.mass = mass;
            body.velocity = new Vector3(0f, 0f, speed);
            skis.PhysicsTick(0.02f);
            body.Step(0.02f);
            return (float)System.Math.Round((speed - body.velocity.z) * mass / 0.02f, 1);
        }
        Assert.Equal(new[] { 15f, 40f, 60f }, new[] { 4f, 9f, 12f }.Select(v => Drag(100f, v)));
        Assert.Equal(new[] { 30f, 80f, 120f }, new[] { 4f, 9f, 12f }.Select(v => Drag(200f, v)));
        Assert.Equal(180f, Drag(500f, 12f));
        EngineLoop.Unload(true);
    }
}

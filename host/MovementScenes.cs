// The movement scenes: a robot on mech legs, on tank tracks, on skis, on wheels and with a rotor. Each root holds a Rigidbody
// (with gravity), the robot's movement (Simulation.MachineMovement) and the part's prefabs as the robot's prefab would, on ground
// (layer Ground) with a ramp; the script's keys and axes drive it, and every half second the log shows where it is, its heading,
// its speed and the part's state. The parts' prefabs are also those of the movement cube types (src/Resources/CubeCatalog.txt).
using System;
using System.Collections.Generic;
using System.Linq;
using Simulation;
using UnityEngine;

namespace Host
{
    static class MovementScenes
    {
        // Mech legs: four legs under a body; the controller steps them each physics step. A crate dropped beside it wakes on landing.
        internal static Scene Legs()
        {
            return new Scene
            {
                Build = () =>
                {
                    World(0f);
                    Rigidbody crate = Body("Crate", false, new Vector3(4f, 3f, 2f), 20f, Vector3.one);
                    crate.gameObject.AddComponent<EnablePhysicsOnCollision>();
                    Rigidbody body = Body("MechRobot", true, new Vector3(0f, 1.5f, 0f), 200f, new Vector3(2f, 0.6f, 2f));
                    var legs = new List<CubeMechLeg>();
                    foreach (Vector3 at in Corners(0.8f, -0.3f, 0.8f))
                    {
                        legs.Add(Place(MechLegPart(), body.transform, at).GetComponent<CubeMechLeg>());
                    }
                    Telemetry(body, () =>
                    {
                        int[] plays = new int[4];
                        foreach (CubeMechLeg leg in legs)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                plays[i] += leg.legEffects.particleSystems[i][0].plays;
                            }
                        }
                        return "legs planted " + legs.Count(l => l.GetLegState().Planted) + ", stepping " + legs.Count(l => l.GetStepState().isLifting)
                            + ", jumping " + legs.Count(l => l.GetLegState().isJumping) + ", height " + legs[0].GetLegState().DistanceToGround.ToString("F2")
                            + "; effects jump " + plays[0] + " land " + plays[1] + " walk " + plays[2] + " skid " + plays[3];
                    });
                },
            };
        }

        // Leg cubes (the other leg kind): four under a body whose mass per leg lies midway between the legs' light and heavy
        // masses, so each leg runs on the midpoint of the two tunings; the controller moves them each physics step.
        internal static Scene CubeLegs()
        {
            return new Scene
            {
                Build = () =>
                {
                    World(0f);
                    Rigidbody body = Body("LegRobot", true, new Vector3(0f, 1.8f, 0f), 200f, new Vector3(2f, 0.6f, 2f));
                    var legs = new List<CubeLeg>();
                    foreach (Vector3 at in Corners(0.8f, -0.3f, 0.8f))
                    {
                        legs.Add(Place(LegPart(), body.transform, at).GetComponent<CubeLeg>());
                    }
                    Telemetry(body, () => "legs grounded " + legs.Count(l => l.grounded) + ", height " + legs[0].distanceToGround.ToString("F2")
                        + ", ideal " + legs[0].GetMovement().IdealHeight().ToString("F2") + ", top speed " + legs[0].GetMovement().MaxLateralSpeed().ToString("F2"));
                },
            };
        }

        // Tank tracks: two tracks of three wheels; a second tank follows this one's body sync packets as another player's would.
        internal static Scene Tracks()
        {
            return new Scene
            {
                Build = () =>
                {
                    World(-20f);
                    Rigidbody body = Tank("TankRobot", new Vector3(0f, 1.1f, 0f), true);
                    Rigidbody remote = Tank("RemoteTank", new Vector3(6f, 1.1f, 0f), false);
                    Follow(remote, body, new Vector3(6f, 0f, 0f));
                    Telemetry(body, () => TrackState(body) + "; remote " + TrackState(remote));
                },
            };
        }

        // Skis: four skis under a body that starts at the top of a 10 degree slope; a second robot follows as another player's.
        internal static Scene Skis()
        {
            return new Scene
            {
                Build = () =>
                {
                    World(10f);
                    var start = new Vector3(0f, 3.4f, -12f);
                    Rigidbody body = SkiRobot("SkiRobot", start, true);
                    Rigidbody remote = SkiRobot("RemoteSkiRobot", start + new Vector3(5f, 0f, 0f), false);
                    Follow(remote, body, new Vector3(5f, 0f, 0f));
                    CubeSki[] skis = body.GetComponentsInChildren<CubeSki>();
                    SkiGraphics[] remoteSkis = remote.GetComponentsInChildren<SkiGraphics>();
                    Telemetry(body, () => "skis grounded " + skis.Count(s => s.GetSkiState().isGrounded) + ", steer " + skis[0].GetSkiState().steerAngle.ToString("F1")
                        + ", shown steer " + skis[0].GetComponent<SkiGraphics>().steerAngle.ToString("F1") + ", suspension " + skis[0].GetComponent<SkiGraphics>().suspensionNode.localPosition.y.ToString("F2")
                        + ", sound speed " + Parameter(body, "28925848", "28925865", "28925886").ToString("F2") + "; remote shown steer " + remoteSkis[0].steerAngle.ToString("F1"));
                },
            };
        }

        // Wheels: four wheel cubes (levels 1 in front, 2 behind), dropped onto the ground; the motor sounds follow them.
        internal static Scene Wheels()
        {
            return new Scene
            {
                Build = () =>
                {
                    World(0f);
                    Rigidbody body = Body("WheelRobot", true, new Vector3(0f, 1.2f, 0f), 120f, new Vector3(1.6f, 0.5f, 2.4f));
                    foreach (Vector3 at in Corners(0.9f, -0.3f, 1f))
                    {
                        // The rear wheels are of level 2; the springs carry this heavier robot.
                        CubeWheel wheel = Place(WheelPart(), body.transform, at).GetComponent<CubeWheel>();
                        wheel.Level = at.z > 0f ? 1 : 2;
                        wheel.suspensionSpring = new JointSpring { spring = 20000f, damper = 1500f, targetPosition = 0.5f };
                    }
                    body.gameObject.AddComponent<MachineMotorAudio>();
                    CubeWheel[] wheels = body.GetComponentsInChildren<CubeWheel>();
                    Telemetry(body, () => "wheels on ground " + wheels.Count(w => w.GetWheelOnGround()) + ", rpm " + wheels[0].wheelCollider.rpm.ToString("F0")
                        + "; motor accel " + Parameter(body, "Wheel Motor", "Enj_Motor_Wheels", FabricAudio.accel).ToString("F2") + ", spring 1 press " + Parameter(body, "Wheel Motor", "LVL1_Spring", FabricAudio.press).ToString("F2"));
                },
            };
        }

        // A rotor: the key O raises the robot's overclock level, which scales the rotor's top speeds.
        internal static Scene Rotor()
        {
            return new Scene
            {
                Build = () =>
                {
                    World(0f);
                    Rigidbody body = Body("RotorRobot", true, new Vector3(0f, 0.5f, 0f), 60f, Vector3.one);
                    CubeRotor rotor = Place(RotorPart(), body.transform, new Vector3(0f, 0.5f, 0f)).GetComponent<CubeRotor>();
                    rotor.Registry = new VisibilityRegistry();
                    body.gameObject.AddComponent<Overclocker>();
                    Telemetry(body, () => "rotor drive " + rotor.driveMaxSpeed + ", strafe " + rotor.strafeMaxSpeed + ", climb " + rotor.heightMaxChangeSpeed
                        + ", drag from " + rotor.dragStartSpeed + " (slope " + rotor.dragCurveSlope + ")");
                },
            };
        }

        // The movement parts' prefabs, by the names the cube types give them.
        internal static void Parts()
        {
            Resources.prefabs["Wheel"] = WheelPart;
            Resources.prefabs["MechLeg"] = MechLegPart;
            Resources.prefabs["Leg"] = LegPart;
            Resources.prefabs["TankTrack"] = TrackPart;
            Resources.prefabs["Ski"] = SkiPart;
            Resources.prefabs["Rotor"] = RotorPart;
        }

        static GameObject Place(GameObject part, Transform parent, Vector3 localPosition)
        {
            part.transform.SetParent(parent, false);
            part.transform.localPosition = localPosition;
            return part;
        }

        // The main camera, the ground (a box whose top is at y = 0) and a ramp rising ahead at the given angle (downhill if negative).
        static void World(float slope)
        {
            Child("Main Camera", null, new Vector3(0f, 4f, -10f)).gameObject.AddComponent<Camera>().tag = "MainCamera";
            Box("Ground", null, new Vector3(0f, -0.5f, 0f), new Vector3(400f, 1f, 400f)).gameObject.layer = PhysicsLayers.Ground;
            if (slope != 0f)
            {
                BoxCollider ramp = Box("Ramp", null, new Vector3(0f, 0f, slope > 0f ? 0f : 22f), new Vector3(10f, 1f, 30f));
                ramp.transform.rotation = Quaternion.Euler(slope, 0f, 0f);
                ramp.gameObject.layer = PhysicsLayers.Ground;
            }
        }

        static IEnumerable<Vector3> Corners(float x, float y, float z)
        {
            return new[] { new Vector3(-x, y, z), new Vector3(x, y, z), new Vector3(-x, y, -z), new Vector3(x, y, -z) };
        }

        static Transform Child(string name, Transform parent, Vector3 localPosition)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = localPosition;
            return go.transform;
        }

        static BoxCollider Box(string name, Transform parent, Vector3 localPosition, Vector3 size)
        {
            BoxCollider box = Child(name, parent, localPosition).gameObject.AddComponent<BoxCollider>();
            box.size = size;
            return box;
        }

        // A body of the given mass whose box collider (of the given size) rests on the ground, with the inertia of a solid box.
        static Rigidbody Body(string name, bool controlled, Vector3 position, float mass, Vector3 size)
        {
            BoxCollider box = Box(name, null, position, size);
            Rigidbody body = box.gameObject.AddComponent<Rigidbody>();
            body.mass = mass;
            body.useGravity = true;
            body.inertiaTensor = new Vector3(size.y * size.y + size.z * size.z, size.x * size.x + size.z * size.z, size.x * size.x + size.y * size.y) * mass / 12f;
            if (controlled)
            {
                box.gameObject.AddComponent<ScriptedControl>();
                box.gameObject.AddComponent<MachineMovement>();
            }
            return body;
        }

        // A mech leg: its foot and ankle, colliders, step curves, tier and effects.
        static GameObject MechLegPart()
        {
            CubeMechLeg leg = Child("Leg", null, Vector3.zero).gameObject.AddComponent<CubeMechLeg>();
            leg.footIKTransform = Child("FootIK", leg.transform, new Vector3(0f, -1.1f, 0f));
            leg.actualFootTransform = Child("Foot", leg.footIKTransform, Vector3.zero);
            leg.footTransform = Child("Ankle", leg.transform, new Vector3(0f, -1.2f, 0f));
            SphereCollider foot = leg.actualFootTransform.gameObject.AddComponent<SphereCollider>();
            foot.radius = 0.2f;
            foot.center = new Vector3(0f, 0.25f, 0f);
            leg.FootColliders = new[] { foot };
            leg.legColliders = new Collider[3];
            for (int i = 0; i < 3; i++)
            {
                leg.legColliders[i] = Box("LegCollider" + i, leg.transform, new Vector3(0f, -0.3f * i, 0f), Vector3.one * 0.4f);
            }
            leg.footMovementCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
            leg.footHeightCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            leg.ikData.IkActive = true;
            leg.tier = 6;
            leg.legEffects.effectsTransform = new Transform[4];
            leg.legEffects.particleSystems = new ParticleSystem[4][];
            for (int i = 0; i < 4; i++)
            {
                leg.legEffects.effectsTransform[i] = Child(((MechLegEffects.Effect)i).ToString(), leg.footIKTransform, Vector3.zero);
                leg.legEffects.particleSystems[i] = new[] { leg.legEffects.effectsTransform[i].gameObject.AddComponent<ParticleSystem>() };
            }
            return leg.gameObject;
        }

        // A leg cube, the other leg kind: its tuning for light and heavy loads.
        static GameObject LegPart()
        {
            CubeLeg leg = Child("Leg", null, Vector3.zero).gameObject.AddComponent<CubeLeg>();
            leg.lightLegMass = 25f;
            leg.heavyLegMass = 75f;
            leg.lightLegMovement = new LegMovementData { idealHeight = 1f, idealCrouchingHeight = 0.6f, idealHeightRange = 0.5f, maxUpwardsForce = 20f, upwardsDampingForce = 10f, maxDampingForce = 20f, maxLateralForce = 15f, maxTurningForce = 2f, lateralDampForce = 10f, movingTooFastForce = 10f, maxLateralSpeed = 4f, maxWorkingSpeed = 6f };
            leg.heavyLegMovement = new LegMovementData { idealHeight = 2f, idealCrouchingHeight = 1f, idealHeightRange = 0.5f, maxUpwardsForce = 30f, upwardsDampingForce = 10f, maxDampingForce = 20f, maxLateralForce = 5f, maxTurningForce = 2f, lateralDampForce = 10f, movingTooFastForce = 10f, maxLateralSpeed = 2f, maxWorkingSpeed = 3f };
            return leg.gameObject;
        }

        // A wheel cube's part: the wheel and its wheel entry, on its own object.
        static GameObject WheelPart()
        {
            CubeWheel wheel = Child("Wheel", null, Vector3.zero).gameObject.AddComponent<CubeWheel>();
            wheel.gameObject.AddComponent<WheelColliderCreator>().wheelObj = new[] { new WheelColliderData { wheelObj = wheel.transform, mass = 20f, radius = 0.35f, wheelDampingRate = 0.25f, suspensionDistance = 0.2f, centerOffset = new Vector3(0f, -0.15f, 0f) } };
            return wheel.gameObject;
        }

        static GameObject RotorPart()
        {
            CubeRotor rotor = Child("Rotor", null, Vector3.zero).gameObject.AddComponent<CubeRotor>();
            rotor.tiltPivot = Child("Tilt", rotor.transform, Vector3.zero);
            rotor.spinningPivot = Child("Spin", rotor.tiltPivot, Vector3.zero);
            rotor.graphics = new RotorGraphics();
            rotor.dragCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0.5f), new Keyframe(1f, 1f, 2f, 2f));
            rotor.strafeMaxSpeed = 8f;
            rotor.driveMaxSpeed = 12f;
            rotor.heightMaxChangeSpeed = 4f;
            return rotor.gameObject;
        }

        // A tank: under its body, a track on each side; the local player's or another player's.
        static Rigidbody Tank(string name, Vector3 position, bool local)
        {
            Rigidbody body = Body(name, local, position, 400f, new Vector3(2.4f, 0.8f, 3f));
            foreach (float x in new[] { -1f, 1f })
            {
                Place(TrackPart(), body.transform, new Vector3(x, -0.45f, 0f)).name = x < 0f ? "LeftTrack" : "RightTrack";
            }
            return body;
        }

        // A tank track, turned so that its right points up as the track's model has it, with three wheels (upright), their
        // suspension rays and models; its suspension rays keep the robot's rotation (Base).
        static GameObject TrackPart()
        {
            Transform track = Child("TankTrack", null, Vector3.zero);
            track.localRotation = Quaternion.Euler(0f, 0f, 90f);
            CubeTankTrack cube = track.gameObject.AddComponent<CubeTankTrack>();
            cube.maxTorque = 300f;
            cube.maxRPM = 120f;
            cube.friction = new TankTrackFriction
            {
                angleWithFullFriction = 10f, angleWithMinFriction = 45f, minFrictionScalar = 0.3f,
                F_StiffnessFactorStopped = 0.3f, S_StiffnessFactorStopped = 0.3f,
            };
            var graphics = track.gameObject.AddComponent<TankTrackGraphics>();
            graphics.baseRotation = Child("Base", track, Vector3.zero);
            graphics.baseRotation.localRotation = Quaternion.Euler(0f, 0f, -90f);
            graphics.trackScroll = new TrackScrollItem { scrollingMaterial = new Material(Shader.Find("Track")) };
            var wheels = new List<WheelColliderData>();
            var suspension = new List<TrackSuspensionItem>();
            var spinning = new List<WheelSpinItem>();
            for (int i = 0; i < 3; i++)
            {
                Transform wheel = Child("Wheel" + i, track, new Vector3(0f, 0f, i - 1f));
                wheel.localRotation = Quaternion.Euler(0f, 0f, -90f);
                wheels.Add(new WheelColliderData { wheelObj = wheel, mass = 20f, radius = 0.4f, wheelDampingRate = 0.25f, suspensionDistance = 0.3f });
                Transform model = Child("WheelModel" + i, track, new Vector3(0f, 0f, i - 1f));
                suspension.Add(new TrackSuspensionItem { transform = model, raycastingObj = Child("SuspensionRay" + i, track, new Vector3(0f, 0f, i - 1f)) });
                spinning.Add(new WheelSpinItem { spinningTransform = model, wheelObj = wheel, radius = 0.4f });
            }
            track.gameObject.AddComponent<WheelColliderCreator>().wheelObj = wheels.ToArray();
            graphics.suspensionItems = suspension.ToArray();
            graphics.spinningItems = spinning.ToArray();
            return track.gameObject;
        }

        static string TrackState(Rigidbody body)
        {
            CubeTankTrack[] tracks = body.GetComponentsInChildren<CubeTankTrack>();
            WheelCollider wheel = tracks[0].GetComponentInChildren<WheelCollider>();
            TankTrackGraphics graphics = tracks[0].GetComponent<TankTrackGraphics>();
            return "track rpm " + string.Join("/", tracks.Select(t => t.GetAverageRpm().ToString("F0"))) + ", load " + tracks[0].GetLoad().ToString("F2")
                + ", front wheel steer " + wheel.steerAngle.ToString("F0") + ", grip " + wheel.forwardFriction.stiffness.ToString("F3") + "/" + wheel.sidewaysFriction.stiffness.ToString("F3")
                + ", grounded " + graphics.isGrounded + ", scroll " + graphics.trackScroll.scrollAmount.ToString("F2");
        }

        // A robot on four skis; the local player's or another player's.
        static Rigidbody SkiRobot(string name, Vector3 position, bool local)
        {
            Rigidbody body = Body(name, local, position, 150f, new Vector3(1.6f, 0.5f, 2f));
            body.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
            foreach (Vector3 at in Corners(0.7f, -0.4f, 0.8f))
            {
                Place(SkiPart(), body.transform, at);
            }
            return body;
        }

        // A ski, turned upside down as its graphics cast their rays along its up; its wheel collider sits on an upright child.
        static GameObject SkiPart()
        {
            CubeSki ski = Child("Ski", null, Vector3.zero).gameObject.AddComponent<CubeSki>();
            ski.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
            ski.maxSteerAngle = 20f;
            ski.steerDegreesPerSec = 60f;
            ski.friction = new TankTrackFriction { F_ExtremumValue = 200f, F_AsymptoteValue = 100f, S_ExtremumValue = 300f, S_AsymptoteValue = 150f, S_StiffnessFactorStopped = 1f, S_StiffnessFactorMoving = 1f };
            ski.lightForces = new SkiForces { stopped = new Speed { drag = 20f }, intended = new Speed { drag = 40f }, full = new Speed { drag = 200f } };
            ski.heavyForces = new SkiForces { stopped = new Speed { drag = 100f }, intended = new Speed { drag = 200f }, full = new Speed { drag = 1000f } };
            Transform wheel = Child("Wheel", ski.transform, Vector3.zero);
            wheel.localRotation = Quaternion.Euler(0f, 0f, 180f);
            ski.gameObject.AddComponent<WheelColliderCreator>().wheelObj = new[] { new WheelColliderData { wheelObj = wheel, mass = 5f, radius = 0.2f, suspensionDistance = 1f } };
            SkiGraphics graphics = ski.gameObject.AddComponent<SkiGraphics>();
            graphics.steeringNode = Child("Steering", ski.transform, Vector3.zero);
            graphics.suspensionNode = Child("Suspension", graphics.steeringNode, Vector3.zero);
            graphics.suspensionHinge = Child("Hinge", graphics.suspensionNode, Vector3.zero);
            graphics.compressedPosition = Child("Compressed", ski.transform, new Vector3(0f, 0.1f, 0f));
            graphics.extendedPosition = Child("Extended", ski.transform, new Vector3(0f, 0.6f, 0f));
            graphics.raycastPoint = Child("RayPoint", ski.transform, new Vector3(0f, 0.1f, 0f));
            graphics.raycastOffset = 0.4f;
            return ski.gameObject;
        }

        // Another player's robot: its movement, and its body follows this one's body sync packets and its control this one's
        // input events each frame, beside it by the offset.
        static void Follow(Rigidbody remote, Rigidbody source, Vector3 offset)
        {
            remote.gameObject.AddComponent<MachineMovement>().remote = true;
            var follower = remote.gameObject.AddComponent<SyncFollower>();
            follower.source = source;
            follower.offset = offset;
        }

        // The value last set on the event's parameter at the robot's sound emitter (a child object of the body).
        static float Parameter(Rigidbody body, string emitter, string eventName, string parameterName)
        {
            Transform source = body.transform.Find(emitter);
            float value;
            return source != null && Fabric.EventManager.Instance.parameters.TryGetValue((source.gameObject, eventName, parameterName), out value) ? value : 0f;
        }

        static void Telemetry(Rigidbody body, Func<string> state)
        {
            var telemetry = new GameObject("Telemetry").AddComponent<Telemetry>();
            telemetry.body = body;
            telemetry.state = state;
        }
    }

    // The robot's movement input from the script, handed to the robot's own control each physics step as the battle's input
    // reaches it: the axes Horizontal and Vertical (or the keys D/A and W/S), Space for up and LeftShift for down.
    sealed class ScriptedControl : MonoBehaviour
    {
        readonly InputCharacterData _input = new InputCharacterData();

        void FixedUpdate()
        {
            var control = GetComponent<MachineControl>();
            if (control == null)
            {
                return;
            }
            _input.data[0] = Axis("Horizontal", KeyCode.D, KeyCode.A);
            _input.data[1] = Axis("Vertical", KeyCode.W, KeyCode.S);
            _input.data[2] = Input.GetKey(KeyCode.Space) ? 1f : 0f;
            _input.data[3] = Input.GetKey(KeyCode.LeftShift) ? 1f : 0f;
            control.SetInput(_input);
        }

        static float Axis(string name, KeyCode plus, KeyCode minus)
        {
            return Mathf.Clamp(Input.GetAxis(name) + (Input.GetKey(plus) ? 1f : 0f) - (Input.GetKey(minus) ? 1f : 0f), -1f, 1f);
        }
    }

    // What the battle's overclocking does: each press of O raises the level, and every part of the robot that levels up scales by it.
    sealed class Overclocker : MonoBehaviour
    {
        int _level;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.O))
            {
                _level++;
                var data = new OverclockerLevelData { rotorTopSpeed = 1f + 0.25f * _level, caterpillarTrackTopSpeed = 1f + 0.25f * _level };
                Debug.Log("Overclock level " + _level + ": top speed x" + data.rotorTopSpeed);
                foreach (IOverclockerLeveling part in GetComponentsInChildren<IOverclockerLeveling>())
                {
                    part.LevelUp(data);
                }
            }
        }
    }

    // The network's part for another player's robot: each frame its control takes the input event of the source and its body
    // the state a body sync packet of the source carries.
    sealed class SyncFollower : MonoBehaviour
    {
        public Rigidbody source;
        public Vector3 offset;

        void FixedUpdate()
        {
            var input = source.GetComponent<MachineControl>();
            var control = GetComponent<MachineControl>();
            if (input != null && control != null)
            {
                control.SetInput(new PlayerInputMessage(0, new PlayerInputMovement(input.horizontalAxis, input.forwardAxis, input.moveUpwards, input.moveDown, false), new PlayerInputButtonFlag(false)).Serialize());
            }
        }

        void LateUpdate()
        {
            var packet = new BodySyncPacket(new BodySyncPacket(source, source.position, Vector3.zero, Time.time).Serialize());
            var body = GetComponent<Rigidbody>();
            body.position = packet.bodyState.position + offset;
            body.rotation = packet.bodyState.rotation;
            body.velocity = packet.bodyState.velocity;
        }
    }

    // Prints every 25 frames where the robot is, its heading and its speed, and the part's state.
    sealed class Telemetry : MonoBehaviour
    {
        public Rigidbody body;
        public Func<string> state;

        void LateUpdate()
        {
            if (Time.frameCount % 25 == 0)
            {
                Debug.Log("t=" + Time.time.ToString("0.00") + " " + body.name + " at " + body.position.ToString("F2") + " heading " + body.rotation.eulerAngles.y.ToString("F0")
                    + " speed " + body.velocity.magnitude.ToString("F2") + "; " + state());
            }
        }
    }
}

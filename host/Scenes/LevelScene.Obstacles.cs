// The level scenes' obstacles and set pieces along the race track: moving, swinging and dropping
// blocks with their triggers, traffic, scenery that reacts to the rider, camera and time zones, the
// pads and props of the rider's own tags, and the road and coin spawners. They stand beside the
// rider's line and act only when the rider is told it touches them or by their own timers.
using System;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public static partial class LevelScene
{
	/// <summary>
	/// The parent of every obstacle part. It is set at the start of BuildObstacles and reassigned
	/// on each level build; if a helper ran before that, Part would place its objects at the scene
	/// root.
	/// </summary>
	static Transform Pieces;

	/// <summary>
	/// BuildCameraZones reads Cam.cam and BuildRiderPads reads Rider, so both must already be set
	/// when this runs.
	/// </summary>
	static void BuildObstacles()
	{
		Pieces = Kit.Obj("Obstacles").transform;
		BuildMovingBlocks();
		BuildSwingingPieces();
		BuildTraffic();
		BuildScenery();
		BuildCameraZones();
		BuildRiderPads();
		BuildRoads();
	}

	/// <summary>
	/// Pieces is a fresh object at the origin, so these local positions act as track coordinates: x
	/// runs across the road and z along it.
	/// </summary>
	static GameObject Part(string name, float x, float y, float z, params Type[] components) => Kit.Obj(name, Pieces, new Vector3(x, y, z), components);

	/// <summary>A trigger box across the track that the rider rides through.</summary>
	static GameObject Zone(string name, string tag, float z) => Trigger(Part(name, 0, 1, z, typeof(BoxCollider)), tag);

	/// <summary>A block the rider crashes into ("dead").</summary>
	static GameObject Block(string name, float x, float y, float z)
	{
		// The "dead" tag is all that makes this a crash block; its collider stays solid.
		GameObject go = Part(name, x, y, z, typeof(BoxCollider));
		go.tag = "dead";
		return go;
	}

	/// <summary>A script the scene keeps switched off until a trigger switches it on.</summary>
	static T Off<T>(GameObject go) where T : Behaviour
	{
		// The script is added and then disabled right away, so it gets no Update calls until a
		// trigger enables it.
		T c = go.AddComponent<T>();
		c.enabled = false;
		return c;
	}

	static MoveCubeTrigger Mover(string name, string tag, float z, GameObject cube)
	{
		// Whatever piece is passed, a cube or a cannon, is handed over as droppingCube.
		MoveCubeTrigger m = Zone(name, tag, z).AddComponent<MoveCubeTrigger>();
		m.droppingCube = cube.transform;
		return m;
	}

	static void BuildMovingBlocks()
	{
		// Each Mover trigger sits 30 units before its piece: 300 before 330, 320 before 350, and
		// so on up to 420 before 450. The fall trigger at 440 keeps the same gap to 470.
		Mover("DropTrigger", "Hurdles", 300, Block("DropBlock", 8, 30, 330)).yRange = 1;

		GameObject cannon = Part("Cannon", -8, 1, 350);
		RotatingCannons spin = Off<RotatingCannons>(cannon);
		spin.rotatingCube = Kit.Obj("CannonCube", cannon.transform).transform;
		spin.cannonHandle = Kit.Obj("CannonHandle", cannon.transform).transform;
		spin.rotateLeft = true;
		Mover("CannonTrigger", "RotatingCannons", 320, cannon);

		GameObject swing = Part("SwingCannon", 8, 1, 370);
		Off<RotatingCannonsCoroutine>(swing).RightRotation = true;
		Mover("SwingTrigger", "CustomizedRotatingCannons", 340, swing).cannonMotion = true;

		Mover("CylinderTrigger", "MovingCylinders", 360, Block("Cylinder", 0, 1, 390)).cylinderMotion = true;
		GameObject gauge = Block("Gauge", -6, 1, 410);
		// Unlike the cannons and hammer, the gauge's script is added enabled, not through Off.
		gauge.AddComponent<RotatingRollingGuage>().rotateLeft = true;
		Mover("GaugeTrigger", "RollingGuage", 380, gauge).xRange = 6;

		GameObject spinCannon = Part("SpinCannon", -8, 1, 430);
		HammerCannons turn = Off<HammerCannons>(spinCannon);
		turn.cannonHandle = Kit.Obj("SpinCannonHandle", spinCannon.transform).transform;
		turn.rotateRight = true;
		Mover("SpinCannonTrigger", "180RC", 400, spinCannon);

		GameObject hammer = Part("Hammer", 8, 1, 450);
		HammerEffect blow = Off<HammerEffect>(hammer);
		blow.handle = Kit.Obj("HammerHandle", hammer.transform).transform;
		blow.rotateLeft = true;
		Mover("HammerTrigger", "HammerCannons", 420, hammer);

		// This zone is tagged "CameraShake" and drives a block 10 units up, with yRange -8 and the
		// new arrangement.
		MoveCubeTriggerNew fall = Zone("FallTrigger", "CameraShake", 440).AddComponent<MoveCubeTriggerNew>();
		fall.droppingCube = Block("FallBlock", 0, 10, 470).transform;
		fall.newArrangement = true;
		fall.yRange = -8;
	}

	static void BuildSwingingPieces()
	{
		// These swinging pieces are added enabled and have no trigger zone.
		Part("SwingHammer", 12, 1, 500).AddComponent<NewHammerEffect>().rotateLeft = true;
		Part("PingHammer", -12, 1, 510).AddComponent<NewHammerEffect>().pingPong = true;
		Part("TurnCannon", 12, 1, 520).AddComponent<NewRotatingCannons>().clockWiseDirection = true;
		RotatingHammer hammer = Part("RotatingHammer", -12, 1, 530).AddComponent<RotatingHammer>();
		hammer.cannonHandle = Kit.Obj("RotatingHammerHandle", hammer.transform).transform;
		hammer.rotateRight = true;
		Block("SideRoller", 0, 1, 540).AddComponent<SideRolling>();
		Block("SlidingDoor", 0, 1, 560).AddComponent<SlidingDoorEffect>().scaleX = 3;

		GameObject marker = Part("GroundMarker", -6, 0, 600, typeof(MeshRenderer));
		// The private obstaclePrefab gets a new spike prefab made by Spike.
		Kit.SetField(marker.AddComponent<DestroyAfterGrounded>(), "obstaclePrefab", Spike());
		GameObject mines = Block("Mines", 6, 0, 650);
		mines.AddComponent<minesScript>().explosion = Kit.Prefab(Kit.Obj("Explosion", null, typeof(ParticleSystem)));
		// The three mines sit at local (-3, 0, 0), (0, 0, 3) and (3, 0, 0), each with its renderer
		// switched off.
		for (int i = 0; i < 3; i++)
			Kit.Obj("Mine" + (i + 1), mines.transform, new Vector3(3 * i - 3, 0, 3 * (i % 2)), typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
	}

	static Transform Spike()
	{
		// Each call makes a new spike prefab tagged "dead"; nothing shares it.
		GameObject spike = Kit.Obj("Spike", null, typeof(BoxCollider));
		spike.tag = "dead";
		return Kit.Prefab(spike).transform;
	}

	/// <summary>A car that drives up the road, the trigger that starts it and the zone where it stops.</summary>
	static void BuildTraffic()
	{
		// The car is a Block, so it carries the "dead" tag. Its zone at 700 comes before it, and
		// the stop box at 1000 stands in its lane at x 4, not across the whole track.
		GameObject car = Block("Car", 4, 1, 720);
		car.AddComponent<CarMove>().speed = 0.5f;
		Zone("CarZone", "Untagged", 700).AddComponent<TriggerChecker1>().car = car;
		Trigger(Part("CarStop", 4, 1, 1000, typeof(BoxCollider)), "Stop").AddComponent<StopTriggerChecker>().car = car;
	}

	static TriggerEvent Event(string name, float z, TriggerEvent.SelectFeature feature, Transform target)
	{
		// All four feature objects get fresh instances so none is null whatever feature is chosen.
		// Callers may then replace one of them wholesale, as the splash and crate events do.
		TriggerEvent e = Zone(name, "Untagged", z).AddComponent<TriggerEvent>();
		e.selectFeature = feature;
		e.target = target;
		e._hideObject = new HideObject();
		e._particleEffect = new ParticleEffect();
		e._applyPhysics = new ApplyPhysics();
		e._playAnimation = new PlayAnimation();
		return e;
	}

	static void BuildScenery()
	{
		Animation gate = Part("Gate", 10, 1, 760, typeof(Animation)).GetComponent<Animation>();
		// The clip is added under its own name, "Take 001".
		gate.AddClip(new AnimationClip { name = "Take 001" }, "Take 001");
		Event("GateTrigger", 750, TriggerEvent.SelectFeature.playAnimation, gate.transform).cameraShake = true;
		Event("HideTrigger", 770, TriggerEvent.SelectFeature.HideGameObject, Part("Billboard", -10, 5, 780).transform)._hideObject.hide_delay = 0.5f;
		GameObject splash = Part("Splash", 10, 0, 790, typeof(ParticleSystem));
		// The splash object starts inactive; the particle event is given it together with a 0.3
		// second delay.
		splash.SetActive(false);
		Event("SplashTrigger", 785, TriggerEvent.SelectFeature.onlyParticle, null)._particleEffect = new ParticleEffect { particelEffect = splash, particleDelay = 0.3f };
		Event("CrateTrigger", 795, TriggerEvent.SelectFeature.addPhysics, null)._applyPhysics = new ApplyPhysics { physicsObjects = new[] { Part("Crate1", -10, 1, 800), Part("Crate2", -10, 3, 800) }, physicsDelay = 0.2f };

		var trees = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			// The first tree is at x -12 and the second at +12, both 12 units below the road at z
			// 820. Their effect starts disabled, with yRange 0.
			trees[i] = Part("HorrorTree" + (i + 1), i == 0 ? -12 : 12, -12, 820).transform;
			Off<HorrorTreeEffect>(trees[i].gameObject).yRange = 0;
		}
		Zone("HorrorZone", "HorrorTree", 810).AddComponent<TriggerChecker>().horrorTrees = trees;
		Zone("CardZone", "Untagged", 830).AddComponent<TriggerAnimationScript>().animObject = Part("Cards", 10, 2, 835, typeof(Animation));

		// Two dolphin zones, 10 units apart, each with a dolphin 20 units down on the opposite
		// side and turning the opposite way.
		DolphinJumpAnim leap = Zone("DolphinZone", "Untagged", 860).AddComponent<DolphinJumpAnim>();
		leap.dolphin = Part("Dolphin1", 40, -20, 880).transform;
		leap.clockWiseDirection = true;
		leap = Zone("DolphinZone2", "Untagged", 870).AddComponent<DolphinJumpAnim>();
		leap.dolphin = Part("Dolphin2", -40, -20, 890).transform;
		leap.antiClockWiseDirection = true;

		HideAndSeek peek = Zone("PeekZone", "HideAndSeek", 900).AddComponent<HideAndSeek>();
		peek.object1 = Part("Peek1", -12, 1, 910).transform;
		peek.object2 = Part("Peek2", 12, 1, 910).transform;
		peek.object3 = Part("Peek3", 14, 1, 915).transform;
		peek.obj1RotZ = 30; peek.obj2RotZ = -30; peek.obj3RotZ = 60;

		GameObject gulls = Zone("Seagulls", "prop2", 920);
		gulls.AddComponent<Seagull_Sound>();
		Kit.Obj("Gull1", gulls.transform, new Vector3(-2, 4, 0));
		Kit.Obj("Gull2", gulls.transform, new Vector3(2, 5, 0));
		Zone("DustZone", "Untagged", 930).AddComponent<CheckParticle>().dustParticle = Part("Dust", 0, 0, 932, typeof(ParticleSystem));

		GameObject branch = Part("EagleBranch", 14, 8, 940, typeof(BoxCollider));
		// The branch's own collider is made a trigger, and its private objToRotate is the child
		// "Branch".
		branch.GetComponent<Collider>().isTrigger = true;
		Kit.SetField(branch.AddComponent<SetRotationScript>(), "objToRotate", Kit.Obj("Branch", branch.transform).transform);
		Trigger(Part("Eagle", 14, 20, 945, typeof(SphereCollider)), "Eagle");
		Zone("FlyDownZone", "FlyDownTrigger", 950).AddComponent<FlyDownTrigger>();
	}

	static void BuildCameraZones()
	{
		Zone("ShakeZone", "CameraShake", 1000).AddComponent<CamShakeEffect>().cam = Cam.cam;
		Zone("SlowZone", "Untagged", 1020).AddComponent<SlowMotionCamera>();

		// The references object is given the object that carries the CurvedWorld_Controller.
		Kit.Obj<CurvedWorldReferences>("CurvedWorldReferences").curvedWorldController = Kit.Obj("CurvedWorld", null, typeof(CurvedWorld_Controller));
		CurveWorldTriggers bend = Zone("BendZone", "Untagged", 1040).AddComponent<CurveWorldTriggers>();
		// The values are set by field name; each value must match its field's type (5f, 2f and 2f
		// are floats), or SetValue throws.
		Kit.SetField(bend, "xBend", true);
		Kit.SetField(bend, "XAxisBendSize", 5f);
		Kit.SetField(bend, "XBias", 2f);
		Kit.SetField(bend, "speed", 2f);
	}

	/// <summary>The pads, props and falls that MovementController reacts to by their tags, and the glowing road.</summary>
	static void BuildRiderPads()
	{
		// The rider's private landParticlePrefab becomes an array holding one splash prefab.
		Kit.SetField(Rider.GetComponent<MovementController>(), "landParticlePrefab", new[] { Kit.Prefab(Kit.Obj("LandSplash", null, typeof(ParticleSystem))) });
		Part("BoostPad", 0, 0, 1060, typeof(BoxCollider)).tag = "boost";
		Part("SlowBoostPad", 0, 0, 1080, typeof(BoxCollider)).tag = "slowboost";
		// The road glow shares z 1080 with the slow boost pad and switches between two blank
		// materials.
		MatColorChangeScript glow = Part("RoadGlow", 0, 0, 1080).AddComponent<MatColorChangeScript>();
		glow.fromMat = Kit.Mat("RoadGlowFrom");
		glow.toMat = Kit.Mat("RoadGlowTo");

		GameObject fence = Zone("Fence", "prop", 1100);
		Kit.Obj("Plank1", fence.transform, new Vector3(-2, 0, 0));
		Kit.Obj("Plank2", fence.transform, new Vector3(2, 0, 0));
		Zone("Cone", "prop3", 1110);
		// Unlike the plain cone, this one gets a Rigidbody.
		Zone("KnockedCone", "prop3", 1115).AddComponent<Rigidbody>();
		Transform boxes = Part("Boxes", -8, 0, 1120).transform;
		Kit.Obj("Box1", boxes, new Vector3(0, 1, 0), typeof(Rigidbody));
		Kit.Obj("Box2", boxes, new Vector3(0, 3, 0), typeof(Rigidbody));
		// Local (8, 1, -5) under Boxes at (-8, 0, 1120) places the trigger at (0, 1, 1115), across
		// the track in front of the boxes.
		Trigger(Kit.Obj("BoxTrigger", boxes, new Vector3(8, 1, -5), typeof(BoxCollider)), "propTrigger");
		// The trigger sits at the rock's own origin, 20 units up at x 10.
		Trigger(Kit.Obj("RockTrigger", Part("Rock", 10, 20, 1130).transform, typeof(BoxCollider)), "fallingDead");

		Zone("Pothole", "potHoles", 1140);
		Zone("Cliff", "fellDown", 1160);
	}

	/// <summary>The road pieces the spawner lays from the start, each with coins at its spawn points, and scenery that loops.</summary>
	static void BuildRoads()
	{
		// One trigger sphere is made a prefab and then handed to both roads' coin spawners, with
		// its own prefab score effect.
		GameObject circle = Kit.Obj("ScoreCircle", null, typeof(SphereCollider));
		circle.GetComponent<Collider>().isTrigger = true;
		circle.AddComponent<CollectableScript>().scoreEffect = Kit.Prefab(Kit.Obj("CircleEffect", null, typeof(ParticleSystem)));
		Kit.Prefab(circle);

		SetSpawner spawner = Kit.Obj<SetSpawner>("RoadSpawner");
		spawner.RoadParent = Kit.Obj("Roads").transform;
		// Four roads are asked for, built from the two road prefabs.
		spawner.noOfRoadsRequired = 4;
		spawner.roads = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject road = Kit.Obj(i == 0 ? "RoadA" : "RoadB");
			collectableSpawner coins = road.AddComponent<collectableSpawner>();
			coins.scoreCirclePrefab = circle;
			// Each road has two coin spots, at local (-6, 1, 100) and (6, 1, 300).
			coins.spawnPoint = new[] { Kit.Obj("CoinSpot1", road.transform, new Vector3(-6, 1, 100)).transform, Kit.Obj("CoinSpot2", road.transform, new Vector3(6, 1, 300)).transform };
			// The road is marked as a prefab only after its spawner and spots are attached.
			spawner.roads[i] = Kit.Prefab(road).transform;
		}

		// Sits 4600 units behind the start.
		Part("LoopedScenery", 20, 0, -4600).AddComponent<LoopLevelMap>();
	}
}

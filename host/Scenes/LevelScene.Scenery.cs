// The level scenes' scenery and effects beside the track, the triggers the rivals read on it, the
// rider's visuals on each character's bike, the rivals' visuals, and the coin beside the menu's
// money label.
using UnityEngine;
using UnityEngine.UI;

public static partial class LevelScene
{
	/// <summary>
	/// Parent of every object that Put and Area create. It is null until BuildBackdrop sets it, so
	/// neither helper may be called before that point.
	/// </summary>
	public static Transform Backdrop;
	/// <summary>
	/// Built by BuildMoneyCoin. Its money text is linked later in BuildBackdrop, because
	/// Menu.totalEarnings exists only after BuildMenu has run.
	/// </summary>
	static CoinMoneyAdjustor moneyCoin;

	/// <summary>The coin icon the money label pushes aside; built before the menu, whose Start writes "$money" over the bare number.</summary>
	static void BuildMoneyCoin()
	{
		Image coin = Kit.Image("MoneyCoin", MainCanvas);
		coin.rectTransform.anchoredPosition = new Vector2(200, 0);
		moneyCoin = coin.gameObject.AddComponent<CoinMoneyAdjustor>();
		moneyCoin.coinImg = coin;
		moneyCoin.coinImgMaxXValue = 50;
	}

	/// <summary>
	/// Creates the object under Backdrop at the given position with the listed components, then
	/// adds T on top and returns it. T should not also appear in the list.
	/// </summary>
	static T Put<T>(string name, Vector3 at, params System.Type[] with) where T : Component
	{
		return Kit.Obj(name, Backdrop, at, with).AddComponent<T>();
	}

	/// <summary>
	/// A trigger box under Backdrop. GetComponent finds the BoxCollider that was just added, since
	/// it is the object's only collider.
	/// </summary>
	static GameObject Area(string name, string tag, Vector3 at)
	{
		GameObject go = Kit.Obj(name, Backdrop, at, typeof(BoxCollider));
		go.GetComponent<Collider>().isTrigger = true;
		go.tag = tag;
		return go;
	}

	/// <summary>Gives the object's renderer a material of its own with one colour or vector set.</summary>
	static void Painted(GameObject go, string property, object value)
	{
		// The material is looked up by the object's name. A Color value goes through SetColor, and
		// any other value is unboxed as a Vector4, so callers must pass one of those two types.
		Material mat = Kit.Mat(go.name);
		if (value is Color c) mat.SetColor(property, c); else mat.SetVector(property, (Vector4)value);
		// The object must already have a renderer. Both callers ask Put for a MeshRenderer for
		// this reason.
		go.GetComponent<Renderer>().sharedMaterial = mat;
	}

	static void BuildBackdrop()
	{
		// Menu was built earlier in Build, so the label already exists here.
		moneyCoin.totalMoneyText = Menu.totalEarnings;
		// Must come before the first Put or Area below, which parent their objects to it.
		Backdrop = Kit.Obj("Backdrop").transform;

		AeroplaneRotate plane = Put<AeroplaneRotate>("Aeroplane", new Vector3(40, 60, 600));
		plane.point = Kit.Obj("AeroplanePivot", Backdrop, new Vector3(0, 60, 600)).transform;
		plane.speed = 30;
		AxisRotationScript mill = Put<AxisRotationScript>("Windmill", new Vector3(-40, 0, 400));
		mill.clockWiseDirection = mill.rotateInY = true;
		Put<FanRotate>("Fan", new Vector3(30, 5, 200));
		Painted(Put<AxeyWorksMobileDistortion>("Water", new Vector3(-60, 0, 800), typeof(MeshRenderer)).gameObject, "_WaveAndDistance", new Vector4(12, 3.6f, 1, 1));
		Painted(Put<GlowColorLerp>("GlowSign", new Vector3(25, 10, 300), typeof(MeshRenderer)).gameObject, "_MKGlowTexColor", new Color(0, 0, 1, 1));
		Put<LattuRotPos>("Lattu", new Vector3(5, 1, 700));
		// Rider was created in BuildRider, which Build runs before this.
		Put<FollowTarget>("RiderMarker", Vector3.zero).target = Rider.transform;
		Put<LightFollow>("TrackLight", new Vector3(0, 20, 0), typeof(Light));
		Put<StrobeLightMovement>("StrobeLight", new Vector3(-20, 15, 500), typeof(Light));
		Kit.SetField(Put<SunShaftFollow>("SunShaft", new Vector3(0, 30, 100)), "camHolder", Cam.cam.transform);
		Put<UpDown>("Balloon", new Vector3(-30, 40, 900));
		Put<KillParticleEffect>("StartConfetti", StartPoint.position, typeof(ParticleSystem));
		Ground.gameObject.AddComponent<ColorRefGroundBricks>();

		MatOffsetManipulator belt = Put<MatOffsetManipulator>("Conveyor", new Vector3(15, 0, 250), typeof(MeshRenderer));
		// The chained assignment gives the renderer and the manipulator the same material, so
		// offset changes made through targetMat appear on the conveyor.
		belt.targetMat = belt.GetComponent<Renderer>().sharedMaterial = Kit.Mat("Conveyor");
		belt.speedX = 1;

		Transform lamps = Put<MeshOffInHeirarchy>("StreetLamps", new Vector3(-15, 0, 100)).transform;
		// Three lamps at local z 50, 100 and 150 under StreetLamps.
		for (int i = 1; i <= 3; i++) Kit.Obj("Lamp" + i, lamps, new Vector3(0, 0, 50 * i), typeof(MeshRenderer));

		PeacockFeathersEffect fan = Put<PeacockFeathersEffect>("PeacockFan", new Vector3(-25, 0, 1000));
		fan.leftToRight = true;
		fan.cardObjects = new Transform[7];
		for (int i = 0; i < 7; i++) fan.cardObjects[i] = Kit.Obj("Feather" + (i + 1), fan.transform).transform;

		RockLarge rock = Put<RockLarge>("RockLarge", new Vector3(50, 0, 1200));
		rock.rock_Large = rock.gameObject;
		rock.particle = Kit.Obj("RockDust", rock.transform, typeof(ParticleSystem));
		rock.mainCamera = Kit.Obj<Camera>("RockCamera", Backdrop);

		ReverseCar car = Put<ReverseCar>("ReverseCar", new Vector3(35, 0, 0), typeof(BoxCollider));
		car.car = car.transform;
		car.firstAngel = -20; car.SecondAngel = 15; car.thirdAngel = -10;
		// Each zone gets the tag at the same index and stands on the car's x of 35. For example, i
		// = 0 gives ReverseZone1, tagged "Rone", at z 100, and i = 3 gives ReverseZone4, tagged
		// "Rfour", at z 400.
		string[] zones = { "Rone", "Rtwo", "Rthree", "Rfour" };
		for (int i = 0; i < zones.Length; i++) Area("ReverseZone" + (i + 1), zones[i], new Vector3(35, 0, 100 * (i + 1)));

		SharkLoopAnimation shark = Put<SharkLoopAnimation>("SharkLoop", new Vector3(-50, 0, 1100));
		shark.dolphin = Kit.Obj("Dolphin", shark.transform).transform;
		shark.speed = 2;

		GameObject fireworks = Put<ExplosionDemoReactivator>("Fireworks", new Vector3(0, 30, 1400)).gameObject;
		fireworks.AddComponent<ExplosionsFPS>();
		// GetComponent finds the ExplosionsLightCurves that Kit.Obj has just added alongside the
		// Light.
		Kit.Obj("FireworkLight", fireworks.transform, typeof(Light), typeof(ExplosionsLightCurves)).GetComponent<ExplosionsLightCurves>().GraphIntensityMultiplier = 2;

		// namePosPlane is the NamePlate object that BuildRider created three units above the
		// rider.
		LookAtScript plate = Rider.GetComponent<MovementController>().namePosPlane.AddComponent<LookAtScript>();
		plate.mainCamera = Cam.cam.transform;
		plate.Player = Rider.transform;
		plate.turnScaling = true;
		Rider.AddComponent<OpponentCollision>();
		Kit.Obj("InputPointer", Rider.transform, typeof(CharacterController)).AddComponent<InputFollowerScript>();

		// Finds the roads by object name, so BuildViews must have run first. Each road gets its
		// own spawn trigger. Area creates the trigger under Backdrop, and SetParent with false
		// keeps its local position at zero, which puts it at the road's origin.
		foreach (Transform road in GameObject.Find("StartingRoads").GetComponent<StartingRoadsInitializer>().startingRoads)
		{
			GameObject spawn = Area("RoadSpawn", "roadSpawn", Vector3.zero);
			spawn.transform.SetParent(road, false);
			spawn.AddComponent<StartingRoadsTrigger>();
		}
		BuildRivalTriggers();
		// Positions.opponents holds the four slots from BuildRivals. Each slot gets an Effect box
		// that is not marked as a trigger.
		foreach (Transform slot in Positions.opponents)
			Kit.Obj("Effect", slot, typeof(BoxCollider)).AddComponent<OpponentEffect>().groundRef = Ground;
	}

	/// <summary>The track triggers whose settings the rivals read as they pass, and the two that give or take their bodies.</summary>
	static void BuildRivalTriggers()
	{
		// Each setting area sits at y 1 on the track's centre line, at z 1000, 1050 and 1100. All
		// of them lie before the barrier at 1450.
		OpponentMoveDirection dodge = Area("RivalDodge", "ObstacleAvoidance", new Vector3(0, 1, 1000)).AddComponent<OpponentMoveDirection>();
		dodge.GoLeft = true;
		dodge.MinRange = 3; dodge.MaxRange = 8; dodge.speed = 3;
		ZigZagTrigger zigZag = Area("RivalZigZag", "ZigZagTrigger", new Vector3(0, 1, 1050)).AddComponent<ZigZagTrigger>();
		zigZag.GoRight = true;
		zigZag.toPosValue = 6;
		OppJumpScript jump = Area("RivalJump", "OppJumpTrigger", new Vector3(0, 1, 1100)).AddComponent<OppJumpScript>();
		jump.toPos = Kit.Obj("RivalJumpLanding", Backdrop, new Vector3(0, 1, 1180)).transform;
		// Lowers rivals to y -5 at z 1250. The RivalUp area below is placed at that same depth, so
		// it catches what RivalDown sent there.
		Area("RivalDown", "Untagged", new Vector3(0, 1, 1200)).AddComponent<OppMoveDownLerp>().toPos = Kit.Obj("RivalDownTo", Backdrop, new Vector3(0, -5, 1250)).transform;
		Area("RivalUp", "Untagged", new Vector3(0, -5, 1260)).AddComponent<OppMoveUpLerp>().toPos = Kit.Obj("RivalUpTo", Backdrop, new Vector3(0, 1, 1300)).transform;
		// The same component is used for both areas; only the tags "AddRigidbody" and
		// "RemoveRigidbody" tell them apart.
		Area("RivalAddBody", "AddRigidbody", new Vector3(0, 1, 1320)).AddComponent<OpponentRigidbody>();
		Area("RivalRemoveBody", "RemoveRigidbody", new Vector3(0, 1, 1400)).AddComponent<OpponentRigidbody>();
	}

	/// <summary>
	/// The visuals on a character's bike: spinning wheels and sprocket, the lean of its kind of
	/// vehicle (bike, tri-bike, car, or the rider's body), the riding clip, the shadow, the
	/// multiplier effects, the roll animation, the grow effect and the ragdoll's push.
	/// </summary>
	static GameObject RiderVisuals(GameObject root, int character)
	{
		BikeRefHolder refs = root.GetComponent<BikeRefHolder>();
		// The rider's one Rigidbody drives the lean script of every character's prefab.
		Rigidbody body = Rider.GetComponent<Rigidbody>();
		Transform bike = refs.motorCycleRef.transform, r = root.transform;
		refs.motorCycle_frontWheel.AddComponent<RotateBikeWheel>();
		refs.motorCycle_rearWheel.AddComponent<RotateWheel>();
		Kit.Obj<WheelControl>("Sprocket", refs.bike_Chain.transform);
		// The remainder selects the lean kind. For example, character 7 gives 2 and so
		// CarBodyMovement, while 4 and 9 fall to the default, bodyController2. Cases 0 to 2 attach
		// their script to the motorcycle and create their tyre children there; cases 3 and 4 put
		// theirs on the body.
		switch (character % 5)
		{
			case 0:
				BikeBodyMovement lean = bike.gameObject.AddComponent<BikeBodyMovement>();
				lean.player = body;
				lean.frontTyre = Kit.Obj("FrontTyre", bike);
				lean.frontHandle = Kit.Obj("FrontHandle", bike);
				break;
			case 1:
				TriBikeBodyMovement tri = bike.gameObject.AddComponent<TriBikeBodyMovement>();
				tri.player = body;
				tri.frontTyre = Kit.Obj("FrontTyre", bike);
				tri.frontHandle = Kit.Obj("FrontHandle", bike);
				break;
			case 2:
				CarBodyMovement steer = bike.gameObject.AddComponent<CarBodyMovement>();
				steer.player = body;
				steer.FLTyre = Kit.Obj("FrontLeftTyre", bike);
				steer.FRTyre = Kit.Obj("FrontRightTyre", bike);
				break;
			case 3: refs.PlayerMainBody.AddComponent<Bodymovement>().player = body; break;
			default: refs.PlayerMainBody.AddComponent<bodyController2>().player = body; break;
		}
		// This Animation came from BikePrefab with End_anim1 and End_anim2 already added; this
		// adds an empty RIDING clip alongside them.
		refs.PlayerMainBody.GetComponent<Animation>().AddClip(new AnimationClip { name = "RIDING" }, "RIDING");
		refs.PlayerMainBody.AddComponent<AnimationHandling>();
		root.AddComponent<PlayerFuseEffect>().playerModel = refs.PlayerMainBody;
		refs.Dummy.AddComponent<DummyDrag>();

		ShadowScript shadow = Kit.Obj<ShadowScript>("Shadow", r);
		shadow.newBike = refs.BikeRotate.transform;
		shadow.shadowPlane = Kit.Obj("ShadowPlane", shadow.transform, typeof(MeshRenderer));

		MultiplierEffectsController multiplier = root.AddComponent<MultiplierEffectsController>();
		multiplier.effects = new GameObject[6];
		// The six effects are named MultiplierEffect2 to MultiplierEffect7, because the index is
		// offset by two.
		for (int i = 0; i < 6; i++) multiplier.effects[i] = Kit.Obj("MultiplierEffect" + (i + 2), r, typeof(ParticleSystem));

		PlayerAnimation roll = root.AddComponent<PlayerAnimation>();
		roll.animObject = Kit.Obj("RollAnimation", r, typeof(Animation));
		roll.anim = roll.animObject.GetComponent<Animation>();
		roll.anim.AddClip(new AnimationClip { name = "Take 001" }, "Take 001");
		roll.particles = Kit.Obj("RollParticles", r, typeof(ParticleSystem));
		// Returns the same root so that BuildRider can turn it into a prefab.
		return root;
	}
}

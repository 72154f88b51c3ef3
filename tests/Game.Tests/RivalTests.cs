/*
 * Exercises the race's rivals: their name and place plates, the ranking board, ramming, missing,
 * and the triggers that move, hide or reshape them. The static Rivals class addresses rivals by a
 * 1-based slot in LevelScene.Positions.opponents. It rides the rider forward until a named trigger
 * is near, then touches it, which is how RivalTests stage rams and misses in track order. Each
 * test opens or races a level, then asserts on plates, board texts, prefs, time scale, the energy
 * bar and the rival's transform. Most end by checking that no errors were logged.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rivals on the track, as a rider meets them.</summary>
static class Rivals
{
	/// <summary>
	/// Slots count from 1, so Slot(1) is opponents[0]; 0 or a number above the count throws.
	/// </summary>
	public static Transform Slot(int n) => LevelScene.Positions.opponents[n - 1];

	/// <summary>
	/// Reads the TextMesh on the child named by plate, such as OppName or OppPositionNo.
	/// </summary>
	public static string Plate(int n, string plate) => Slot(n).Find(plate).GetComponent<TextMesh>().text;

	/// <summary>Rams each rival the rider has come up to (for rides along the whole track).</summary>
	public static void RamReached()
	{
		foreach (Transform rival in LevelScene.Positions.opponents)
		{
			RollOn roll = rival.GetComponent<MissedOppDashEffect>().oppRollon;
			// A rival is rammed only if it is active, its RollOn has not rolled yet, and the rider
			// is no more than 15 units behind it on z or already past it; each touch must succeed.
			if (rival.gameObject.activeSelf && !roll.rollFlag && Levels.Rider.position.z > rival.position.z - 15)
				Assert.True(GameHost.Touch(roll.name));
		}
	}

	/// <summary>Rides on until the rider is this close to the named object, then touches it.</summary>
	public static void Reach(string name, float before = 10f)
	{
		// The target's z is read once, then the ride continues until the rider's z passes z minus
		// before (10 units short by default).
		float z = GameHost.Find(name).transform.position.z;
		Levels.WaitFor(() => Levels.Rider.position.z > z - before);
		Assert.True(GameHost.Touch(name));
	}
}

public class RivalTests
{
	/// <summary>
	/// Reads rows 1 to 5 of one column, for example RankName1 to RankName5.
	/// </summary>
	static string[] Board(string column) => Enumerable.Range(1, 5).Select(r => Levels.Text(column + r)).ToArray();
	static float EnergyBar => GameHost.Find("EnergyFill").transform.localScale.x;

	[Fact]
	public void AtTheStartRivalsShowNameAndPlaceAndTheBoardListsThemAboveTheRider()
	{
		Levels.Open(2, ("selectedPlayer", 3));
		// This long name appears on the board as its first six letters followed by three dots.
		GameHost.Find("NameField").GetComponent<InputField>().text = "Alexandria";
		Assert.True(GameHost.Tap("Play"));
		GameHost.Wait(1f);

		string[] names = Enumerable.Range(1, 4).Select(n => Rivals.Plate(n, "OppName")).ToArray();
		// Each plate name must be one of opponentNames with its first letter upper case and the
		// rest lower case.
		Assert.All(names, name => Assert.Contains(OpponentsNameScript.opponentNames, n => name == char.ToUpper(n[0]) + n.Substring(1).ToLower()));
		// Slots 1 to 4 hold places 4th to 1st, and the rider starts 5th.
		Assert.Equal(new[] { "4th. ", "3rd. ", "2nd. ", "1st. " }, Enumerable.Range(1, 4).Select(n => Rivals.Plate(n, "OppPositionNo")));
		Assert.Equal("5th.", PlayerFacialExpressions.instance.playerPosText.text);
		// Board names list the rivals in reverse slot order, then the rider.
		Assert.Equal(new[] { "01", "02", "3", "4", "5" }, Board("RankPosition"));
		Assert.Equal(names.Reverse().Append("Alexan..."), Board("RankName"));
		// The rows below the fixed two follow the rider: black names, the rider's own in white.
		Assert.Equal(new[] { Color.black, Color.black, Color.white }, Enumerable.Range(3, 3).Select(r => GameHost.Find("RankName" + r).GetComponent<Text>().color));
		// Each rival rides a bike of its own, none the rider's.
		for (int n = 1; n <= 4; n++)
		{
			BikeRefHolder bike = Rivals.Slot(n).GetComponentInChildren<BikeRefHolder>();
			// Characters.Data[2] pairs with selectedPlayer 3, so no rival's bike may be the Rival_
			// clone of that character.
			Assert.NotEqual("Rival_" + Characters.Data[2].name + "(Clone)", bike.name);
			// Each slot's MissedOppDashEffect must hold the Animation of that rival's own bike
			// body.
			Assert.Same(bike.PlayerMainBody.GetComponent<Animation>(), Rivals.Slot(n).GetComponent<MissedOppDashEffect>().enemyAnim);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public async Task RivalsDrawDistinctNamesAndFacesBesideTheRidersFlag()
	{
		Play.Fresh();
		CheckPositionManager.oppLength = 4;
		PlayerPrefs.SetInt("SelectedFlag", 3);
		OppFacialExprScript faces = new GameObject("Faces").AddComponent<OppFacialExprScript>();
		faces.oppFacialMats = new Material[10];
		// The shuffles run on a worker task capped at 2 s, so a draw that never finds enough
		// distinct picks fails the test instead of hanging it.
		Task draw = Task.Run(() => { OpponentsNameScript.shuffleOpponentIndexes(); faces.shuffleFacialIndexes(); });
		Assert.Same(draw, await Task.WhenAny(draw, Task.Delay(2000)));
		// oppLength 4 asks for four picks, and distinct counts of 4 show that no name index or
		// face index repeats among the ten materials.
		Assert.Equal(4, OpponentsNameScript.getSelectedOpponentsIndexes().Distinct().Count());
		Assert.Equal(4, faces.getSelectedOpponentsFacialIndexes().Distinct().Count());
	}

	[Fact]
	public void ARivalsTopWobblesUntilItStandsUpright()
	{
		Levels.Race(2);
		// After the component is added to the first rival's bike and 5 s pass, it must have
		// disabled itself with the z angle at 0, within 0.01.
		LattuFlickeringEffect top = Rivals.Slot(1).GetComponentInChildren<BikeRefHolder>().gameObject.AddComponent<LattuFlickeringEffect>();
		GameHost.Wait(5f);
		Assert.False(top.enabled);
		Assert.Equal(0f, top.transform.eulerAngles.z, 0.01f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARivalRidesForwardFromItsStartTriggerAndItsDieTimeTriggerHidesIt()
	{
		Levels.Race(2);
		// One second after Start1, the first rival is 20 to 26 units ahead of its start on z with
		// x unchanged, while the second rival has not moved.
		Assert.True(GameHost.Touch("Start1"));
		GameHost.Wait(1f);
		Assert.InRange(Rivals.Slot(1).position.z - LevelScene.RivalAt[0].z, 20f, 26f);
		Assert.Equal(LevelScene.RivalAt[0].x, Rivals.Slot(1).position.x);
		Assert.Equal(LevelScene.RivalAt[1], Rivals.Slot(2).position);

		// DieTime1 deactivates the rival at once, with no frame step in between.
		Assert.True(GameHost.Touch("DieTime1"));
		Assert.False(Rivals.Slot(1).gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RammingARivalRollsItOffAndTheRiderTakesItsPlace()
	{
		Levels.Race(2);
		// Names are read before any ram because the board is checked against them after places
		// change.
		string fourth = Rivals.Plate(1, "OppName"), third = Rivals.Plate(2, "OppName");
		Rivals.Reach("Coin3");
		Rivals.Reach("RollOn1");
		// The first ram lifts the rider from 5th to 4th. The energy bar is between 0.4 and 0.5
		// just after, and between 0.35 and 0.45 half a second later.
		Assert.Equal("4th. ", PlayerFacialExpressions.instance.playerPosText.text);
		Assert.InRange(EnergyBar, 0.4f, 0.5f);
		GameHost.Wait(0.5f);
		Assert.InRange(EnergyBar, 0.35f, 0.45f);
		Assert.Contains("HitOpp", SoundManager.instance.soundFx.PlayedClips);
		// The rammed rival is pushed left past x -10, and later past -100 before it is switched
		// off.
		Assert.True(Rivals.Slot(1).position.x < -10f);
		Assert.Equal(new[] { "01", "02", "3", "4", "5" }, Board("RankPosition"));
		// The board's last two names become the rider and then the rammed rival.
		Assert.Equal(new[] { "You", fourth }, Board("RankName").Skip(3));

		Rivals.Reach("RollOn2");
		Rivals.Reach("Coin4");
		GameHost.Wait(0.3f);
		Assert.Equal("3rd. ", PlayerFacialExpressions.instance.playerPosText.text);
		// After the second ram and Coin4 the rider is 3rd, and the positions read 1 to 5 with no
		// leading zeros.
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Board("RankPosition"));
		Assert.Equal(new[] { "You", third, fourth }, Board("RankName").Skip(2));
		Levels.WaitFor(() => !Rivals.Slot(1).gameObject.activeSelf, 1f);
		Assert.True(Rivals.Slot(1).position.x < -100f);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void RidingPastARivalLetsItKnockTheRiderOut(int rammed, int firstMissed)
	{
		Levels.Race(2);
		Rivals.Reach("Coin3");
		if (rammed == 1) Rivals.Reach("RollOn1");
		// missed is a slot number. With rammed 0 the first rival is passed and FirstOppMissed
		// becomes 1; with rammed 1 the second is passed and it stays 0.
		int missed = rammed + 1;
		Levels.WaitFor(() => Rivals.Slot(missed).GetComponent<MissedOppDashEffect>().missedFlag);
		// The miss kills the rider and hides the gameplay UI at once; the game-over screen follows
		// within 5 s.
		Assert.True(MovementController.instance.isDead);
		Assert.False(UIManager.instance.gameplayUI.activeSelf);
		Levels.WaitFor(() => UIManager.instance.gameOverScreen.activeSelf, 5f);
		Assert.Equal((1, firstMissed), (PlayerPrefs.GetInt("isLevelFailed"), PlayerPrefs.GetInt("FirstOppMissed")));
		// The board strikes the rider's row.
		Assert.NotNull(GameHost.Find("RankRow" + (5 - rammed)).transform.Find("CrossLineImage"));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1, 4)]
	[InlineData(2, 3)]
	public void ACrashStrikesTheBoardOnceWhileTheGameOverScreenWaits(int rammed, int row)
	{
		Levels.Race(2);
		Rivals.Reach("Coin3");
		Rivals.Reach("RollOn1");
		if (rammed == 2) { Rivals.Reach("RollOn2"); GameHost.Wait(1f); }
		Assert.True(GameHost.Touch("Barrier"));
		Levels.WaitFor(() => Levels.Active("LF_Collect"), 10f);
		GameHost.Wait(3f);
		// One ram leaves the rider 4th and two leave it 3rd; nameLabels counts from 0, hence row -
		// 1.
		Transform struck = LevelScene.RankBoard.nameLabels[row - 1].transform.parent;
		// Three seconds into the game-over wait, exactly one CrossLineImage child must exist on
		// the struck row.
		Assert.Single(Enumerable.Range(0, struck.childCount), i => struck.GetChild(i).gameObject.name == "CrossLineImage");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterAMissedRivalTheNextRaceShowsItsBadgeOnceAndTheHitBadgeOnlyOnTheFirstLoop()
	{
		Levels.Race(2, ("FirstOppMissed", 1));
		// loopCount 1 marks the second loop, where the hit badge stays hidden even though the
		// missed badge shows.
		PlayerPrefs.SetInt("loopCount", 1);
		Rivals.Reach("Coin3");
		Rivals.Reach("FirstOpponentMissed");
		Rivals.Reach("HitMeCollider");
		Assert.True(Levels.Active("MissedBadge"));
		Assert.False(Levels.Active("HitMeBadge"));
		GameHost.Quit();
		// Quit resets FirstOppMissed to 0, so the missed badge appears in one race only.
		Assert.Equal(0, PlayerPrefs.GetInt("FirstOppMissed"));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1, 0.25f)]
	[InlineData(5, 1f)]
	public void OnTheFirstLevelsTimeSlowsNearTheFirstRivalUntilItIsRammed(int level, float slowed)
	{
		Levels.Race(level);
		Rivals.Reach("Coin3");
		Rivals.Reach("Far1");
		GameHost.Wait(0.2f);
		// Level 1 slows time to 0.25 near the first rival and shows HitBadge; level 5 keeps 1, and
		// the badge is expected only up to level 3.
		Assert.Equal(slowed, Time.timeScale);
		Assert.Equal(level <= 3, GameHost.Find("HitBadge") != null);
		// A pause holds time still in the slow zone, and the slowdown comes back after it.
		Assert.True(GameHost.Tap("Pause"));
		// Each tap takes one step to apply: Pause sets the scale to 0, and Continue restores the
		// slowed value rather than 1.
		Engine.Step();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameHost.Tap("Continue"));
		Engine.Step();
		Assert.Equal(slowed, Time.timeScale);
		// Ramming the first rival restores normal time and removes the badge.
		Rivals.Reach("RollOn1");
		Engine.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameHost.Find("HitBadge"));
		Assert.Empty(Engine.Errors);
	}
}

/*
 * Gives each opponent a name and a starting place, fills RankPalletsManager's names-by-position
 * table, and tracks the player's rank. In Start, names come from OpponentsNameScript's shuffled
 * index list, and places count down from opponents.Length, so the first opponent gets the highest
 * number. The player starts last, at opponents.Length + 1. Update reacts to RollOn.oppRollOnFlag
 * by taking oppGameObjectNo as the player's new rank and refreshing the position text. It also
 * refreshes the rank table unless a miss ended the game, and allows at most one update per 0.8 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPositionManager : MonoBehaviour
{

	public static CheckPositionManager instance;

	public Transform player;
	public Transform[] opponents;
	[HideInInspector]
	public int playerPosNo;
	/// <summary>
	/// Update reads this as the player's new position; nothing in this class assigns it.
	/// </summary>
	public static int oppGameObjectNo;
	public static int oppLength;
	public static int playerRank;
	[HideInInspector]
	public string playerName;


	private string playerPosName;
	private int sno;
	private int nameCount;
	private int nameIndex;
	private int nameSno;
	private int faceCount;
	private bool collideFlag;

	List<int> opponentNameIndexes;
	List<int> opponentFacialIndexes;
	List<int> opponentFacialUIIndexes;
	private int matIndex;
	private int matSno;


	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		nameCount = 0;
		sno = opponents.Length;
		oppLength = opponents.Length;

		OpponentsNameScript.shuffleOpponentIndexes ();
		opponentNameIndexes = OpponentsNameScript.getSelectedOpponentsIndexes ();

		// GetComponentsInChildren includes the opponent itself. Each "OppName" object uses up the
		// next name index, so the shuffled list needs at least as many entries as there are name
		// labels.
		foreach (Transform opponent in opponents) {
			foreach (Transform child in opponent.gameObject.GetComponentsInChildren<Transform> ()) {
				if (child.gameObject.tag == "OppName") {
					child.gameObject.GetComponent<TextMesh> ().text = FirstLetterUpperCaseSentence (OpponentsNameScript.opponentNames [opponentNameIndexes [nameCount]]);
					opponent.gameObject.GetComponent<OpponentMovement> ().oppAssignedName = OpponentsNameScript.opponentNames [opponentNameIndexes [nameCount]];
					nameCount++;
				}
				if (child.gameObject.tag == "OppPositionNo") {
					// With 4 opponents the labels read 4, 3, 2, 1 in array order; for example, 2
					// becomes "2nd. ".
					child.gameObject.GetComponent<TextMesh> ().text = sno + GetSerialNumberString (sno) + ". ";
					opponent.GetComponent<OpponentMovement> ().oppAssignedSno = sno;
					sno--;
				}
			}
		}

		//Updating Rank Names As Per Position

		nameSno = 0;
		// Names are written in reverse, so with 4 opponents the first one (place 4) lands at index
		// 3. This matches rank - 1, and the extra last slot holds the player.
		nameIndex = opponents.Length - 1;
		RankPalletsManager.instance.namesAsPerPositions = new string[(oppLength + 1)];

		foreach (Transform opponent in opponents) {
			foreach (Transform child in opponent.gameObject.GetComponentsInChildren<Transform> ()) {
				if (child.gameObject.tag == "OppName") {
					RankPalletsManager.instance.namesAsPerPositions [nameIndex] = FirstLetterUpperCaseSentence (OpponentsNameScript.opponentNames [opponentNameIndexes [nameSno]]);
					nameSno++;
					nameIndex--;
				}
			}
		}

		playerPosNo = opponents.Length + 1;
		playerRank = playerPosNo;
		Debug.Log ("playerRank : " + playerRank);
		playerName = PlayerPrefs.GetString ("PlayerName");

		// Names longer than 8 characters are cut to 6 plus "...", so a 10-letter name shows as 9
		// characters; names of 7 or 8 characters are kept whole.
		if ((playerName).Length > 8) {
			playerName = playerName.Substring (0, 6);
			Debug.Log (playerName.Substring (0, 6));
			playerName = playerName + "...";
		}
		RankPalletsManager.instance.namesAsPerPositions [opponents.Length] = playerName;

		// Blanks the unused rank rows: with 3 opponents there are 4 racers, so row 4 shows "--".
		// With 2 or fewer, rows 3 and 4 are blanked. The loops index positionLabels and nameLabels
		// by snoLabels' length.
		if (opponents.Length == 3) {
			for (int s = 0; s < RankPalletsManager.instance.snoLabels.Length; s++) {
				if (s == 4) {
					RankPalletsManager.instance.snoLabels [4].text = "--";
					RankPalletsManager.instance.positionLabels [4].text = "--";
					RankPalletsManager.instance.nameLabels [4].text = "--/--";
				}
			}
		} else if (opponents.Length <= 2) {
			for (int s = 0; s < RankPalletsManager.instance.snoLabels.Length; s++) {
				if (s == 3) {
					Debug.Log ("3 updated");
					RankPalletsManager.instance.snoLabels [3].text = "--";
					RankPalletsManager.instance.positionLabels [3].text = "--";
					RankPalletsManager.instance.nameLabels [3].text = "--/--";
				}
				if (s == 4) {
					Debug.Log ("4 updated");
					RankPalletsManager.instance.snoLabels [4].text = "--";
					RankPalletsManager.instance.positionLabels [4].text = "--";
					RankPalletsManager.instance.nameLabels [4].text = "--/--";
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// collideFlag works as a lockout: while oppRollOnFlag stays true, the rank updates at most
		// once every 0.8 s of scaled time.
		if (!collideFlag && RollOn.oppRollOnFlag){
			collideFlag = true;
			playerPosNo = oppGameObjectNo;
			playerRank = playerPosNo;
			PlayerFacialExpressions.instance.playerPosText.GetComponent<TextMesh> ().text = (playerPosNo.ToString () + GetSerialNumberString (playerPosNo) + ". ");

			if(!MissedOppDashEffect.missGameOverFlag){
				// rank - 1 turns the 1-based rank into a table index; the player's earlier slot is
				// left as it was.
				RankPalletsManager.instance.namesAsPerPositions [playerRank - 1] = playerName;
			}
			StartCoroutine (ResetColliderFlag (0.8f));
		}
	}

	IEnumerator ResetColliderFlag (float time)
	{
		yield return new WaitForSeconds (time);
		collideFlag = false;
	}

	//Method returns the Serial Number(like 1st, 2nd, 3rd...)

	public string GetSerialNumberString (int sno)
	{
		// Only 1–3, 21–23 and 31–33 get "st", "nd" or "rd"; every other value, including 11–13 and
		// 41, gets "th".
		string returnString = "th";
		if (sno == 1 || sno == 21 || sno == 31) {
			returnString = "st";
		}
		if (sno == 2 || sno == 22 || sno == 32) {
			returnString = "nd";
		}
		if (sno == 3 || sno == 23 || sno == 33) {
			returnString = "rd";
		}

		return returnString;
	}

	//Method returns the First Letter capitalised sentence

	public string FirstLetterUpperCaseSentence (string wholeText)
	{
		// Upper-cases the first character and lower-cases the rest, so "mARIA" becomes "Maria"; an
		// empty string has no index 0 and throws.
		return char.ToUpper (wholeText [0]) + (wholeText.Length > 1 ? wholeText.Substring (1).ToLower () : string.Empty);
	}
}

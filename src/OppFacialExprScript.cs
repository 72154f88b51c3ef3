/*
 * Picks a distinct facial index per opponent, stores the picks in a preference string and reads
 * them back as integers. The shuffle fixes the count at CheckPositionManager.oppLength, and both
 * readers parse that many entries. shuffleFacialIndexes must therefore run first, with the same
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OppFacialExprScript : MonoBehaviour {

	public static OppFacialExprScript instance;

	public Material[] oppFacialMats;
	public Sprite[] oppFacialUIs;
	public Material worriedExprMat;

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void shuffleFacialIndexes()
	{

		int[] shuffledIndexes = new int[CheckPositionManager.oppLength];
		int rejected = 0;
		string selectedIndexFacialStr = string.Empty;

		for (int k = 0; k < CheckPositionManager.oppLength; k++) {
			do {
				rejected = 0;
				shuffledIndexes [k] = Random.Range (0, oppFacialMats.Length);
				for (int j = 0; j < k; j++) {
					// Rejects a pick whose slot, index mod (oppLength + 1), matches an earlier pick or
					// the player's selected flag.
					if (shuffledIndexes [k] == shuffledIndexes [j] ||
						((shuffledIndexes [k] % (CheckPositionManager.oppLength + 1)) + 1) == ((shuffledIndexes [j] % (CheckPositionManager.oppLength + 1)) + 1) ||
					    ((shuffledIndexes [k] % (CheckPositionManager.oppLength + 1)) + 1) == (PlayerPrefs.GetInt ("SelectedFlag") - 1)) {
						rejected = 1;
						break;
					}
				}
				// When k is 0 the inner loop is empty, so the flag check is repeated here. With
				// oppLength 3 and SelectedFlag 4, index 6 gives 6 % 4 + 1 = 3 = 4 - 1 and is
				// redrawn.
				if (k == 0 && ((shuffledIndexes [k] % (CheckPositionManager.oppLength + 1)) + 1) == (PlayerPrefs.GetInt ("SelectedFlag") - 1)) {
					rejected = 1;
				}
			} while(rejected == 1);

			// This builds a string such as "5;2;7;" with a trailing separator.
			selectedIndexFacialStr = selectedIndexFacialStr + shuffledIndexes[k].ToString () + ";";

		}

		PlayerPrefs.SetString ("SelectedOpponentFacialIndexes", selectedIndexFacialStr);
		print ("selectedIndexFacialStr: " + selectedIndexFacialStr);

	}

	public List<int> getSelectedOpponentsFacialIndexes()
	{
		string selectedOppsFacialIndexes = PlayerPrefs.GetString ("SelectedOpponentFacialIndexes");
		List<int> selectedOppsFacialIndexesInts = new List<int> ();

		// Splitting on the trailing ';' yields an empty last entry, and it is never parsed because
		// the loop reads only oppLength entries.
		List<string> stringList = new List<string> (selectedOppsFacialIndexes.Split (';'));
		for (int j = 0; j < CheckPositionManager.oppLength; j++) {
			selectedOppsFacialIndexesInts.Add (int.Parse (stringList [j]));
		}
		return selectedOppsFacialIndexesInts;

	}

	public List<int> getSelectedUIFacialExpressionIndexes()
	{
		string selectedOppsFacialIndexes = PlayerPrefs.GetString ("SelectedOpponentFacialIndexes");
		List<int> selectedOppsFacialIndexesInts = new List<int> ();

		List<string> stringList = new List<string> (selectedOppsFacialIndexes.Split (';'));
		for (int j = 0; j < CheckPositionManager.oppLength; j++) {
			selectedOppsFacialIndexesInts.Add (int.Parse (stringList [j]));
		}
		return selectedOppsFacialIndexesInts;

	}

}

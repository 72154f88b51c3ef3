/*
 * At Awake, creates the player model chosen by PlayerPrefs "selectedPlayer" under bikeParent.
 * Start hands its transform to CheckPositionManager and then destroys this game object after two
 * seconds; the static restartFlag outlives it.
 */
using UnityEngine;

public class SelectedPlayerInitializer : MonoBehaviour
{
	public static SelectedPlayerInitializer instance;

	public static bool restartFlag;

	public Transform bikeParent;
	public GameObject[] playerPrefabs;
    int selectedPlayer;
    int selectedBike;

    [HideInInspector]
    public GameObject player;

	void Awake ()
	{
		instance = this;

		int storedPlayerNumber = PlayerPrefs.GetInt ("selectedPlayer", 0);
		int selectionIndex = 0;
		// Stored numbers are 1-based, and 0 or less maps to the first prefab; for example, 3
		// selects playerPrefabs[2].
		if (storedPlayerNumber > 0) {
			selectionIndex = storedPlayerNumber - 1;
		}

		player = Instantiate (playerPrefabs [selectionIndex], playerPrefabs [selectionIndex].transform.localPosition, playerPrefabs [selectionIndex].transform.localRotation);
		// Local position, rotation and scale are copied again after parenting, so the prefab's
		// local values apply relative to bikeParent.
		player.transform.SetParent (bikeParent);
		player.transform.localPosition = playerPrefabs [selectionIndex].transform.localPosition;
		player.transform.localRotation = playerPrefabs [selectionIndex].transform.localRotation;
		player.transform.localScale = playerPrefabs [selectionIndex].transform.localScale;
	}

	void Start ()
	{
		CheckPositionManager.instance.player = player.transform;

		// Runs after the player reference has been handed to CheckPositionManager.
		Destroy (this.gameObject, 2f);
	}

    void Update()
    {
    }

    void Restart()
    {
        print("gs " + GlobalValues.gameStarted);
        // Reloads the active scene only while no game is started.
        if (!GlobalValues.gameStarted)
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    void ChangePlayerLook()
    {
        #region player look

        // Uses the same 1-based mapping as Awake.
        selectedPlayer = PlayerPrefs.GetInt("selectedPlayer", 0) > 0 ? PlayerPrefs.GetInt("selectedPlayer") - 1 : 0;

        #endregion

        #region bike look

        selectedBike = PlayerPrefs.GetInt("selectedPlayer", 0) > 0 ? PlayerPrefs.GetInt("selectedPlayer") - 1 : 0;

		print ("selectedBike " + selectedPlayer);
        #endregion
    }
}

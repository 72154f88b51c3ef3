/*
 * Keeps a fixed set of starting road segments looping ahead of the player on the home screen.
 * Start lays them end to end 668 units apart from startPointOnZ. Each roadSpawn trigger this
 * object touches moves the current segment in front of the last one. A firstRoadSpawn trigger also
 * puts every segment back at its first position and shifts this object back by the same distance.
 * Once jumpToGameplay sets gameOn, looping stops, the current and next segments move to the bike
 * start with their "road" child hidden, and all segments are disabled three seconds later.
 */
using UnityEngine;
using System.Collections;

public class SartingRoadsLooper : MonoBehaviour
{
    public static SartingRoadsLooper instance;
    public Transform[] startingRoads;

    Transform player;
    Vector3 tempPlayerPos;
    /// <summary>
    /// Positions assigned in Start; resetPos restores every segment to these.
    /// </summary>
    Vector3[] initialPos;
    /// <summary>
    /// The three indices advance together and wrap to 0. Current is the segment to move next, and
    /// last is the farthest ahead. With 3 roads they start as 0, 1, 2 and become 1, 2, 0 after one
    /// move.
    /// </summary>
    int currentRoadIndex, nextRoadIndex, lastRoadIndex;
    /// <summary>
    /// Blocks further moves for one second after a move, so repeated trigger hits cause only one
    /// move.
    /// </summary>
    bool transpositioning;
	bool gameOn;

	public float startPointOnZ = 4000;
    private void Awake()
    {
        instance = this;

		gameOn = false;
    }

    private void Start()
    {
        player = MovementController.instance.gameObject.transform;
        initialPos = new Vector3[startingRoads.Length];

        startingRoads[0].position = new Vector3(0f, 0f, startPointOnZ);
        initialPos[0] = startingRoads[0].position;
        for (int i = 1; i < startingRoads.Length; i++)
        {
            // With startPointOnZ 4000 and three roads this gives z 4000, 4668 and 5336.
            startingRoads[i].position = new Vector3(0f, 0f, startingRoads[i - 1].position.z + 668);
            initialPos[i] = startingRoads[i].position;
        }
        currentRoadIndex = 0;
        nextRoadIndex = 1;
        lastRoadIndex = startingRoads.Length - 1;

        Application.targetFrameRate = (100);
        transpositioning = false;
    }

    void OnTriggerEnter(Collider other)
    {
		if (gameOn) {
			return;
		}
			
        if (other.gameObject.CompareTag("roadSpawn") || other.gameObject.CompareTag("firstRoadSpawn"))
        {
            if (transpositioning)
            {
                return;
            }
            transpositioning = true;
			// With roads at 4000, 4668 and 5336, road 0 jumps to 5336 + 668 = 6004 and becomes the
			// new last road.
			startingRoads[currentRoadIndex].position = new Vector3(0f, 0f, startingRoads[lastRoadIndex].position.z + 668);
            changeIndices();

			StartCoroutine (resetFlag());

			if (other.gameObject.CompareTag ("firstRoadSpawn")) {
				resetPos ();
			}
        }
    }
    void resetPos()
    {
        Application.targetFrameRate = (100);

		// Moves this object back by the distance road 0 has travelled from its first position.
		// After road 0 is restored, this object keeps the same z offset from it.
		Vector3 tempPos = transform.position - new Vector3 (0f, 0f, startingRoads [0].position.z - initialPos [0].z);
		startingRoads [0].position = initialPos [0];
		transform.position = tempPos;

        for (int i = 1; i < startingRoads.Length; i++)
        {
            startingRoads[i].position = initialPos[i];
        }
    }
    void changeIndices()
    {
        if (lastRoadIndex < startingRoads.Length - 1) lastRoadIndex++;
        else lastRoadIndex = 0;

        if (currentRoadIndex < startingRoads.Length - 1) currentRoadIndex++;
        else currentRoadIndex = 0;

        if (nextRoadIndex < startingRoads.Length - 1) nextRoadIndex++;
        else nextRoadIndex = 0;
    }

	IEnumerator resetFlag()
	{
		yield return new WaitForSeconds (1f);

		transpositioning = false;
	}

	public float jumpToGameplay(float bikeStartPointZ)
	{
		gameOn = true;
		// This is measured before the segment moves. It is the offset the caller passes on to
		// MovementController.moveToGameplay.
		float zDiff = startingRoads [currentRoadIndex].transform.position.z - transform.position.z;

		startingRoads[currentRoadIndex].transform.position = new Vector3(0f, startingRoads[currentRoadIndex].transform.position.y, bikeStartPointZ);
		startingRoads[currentRoadIndex].transform.Find ("road").gameObject.SetActive (false);

		// Places the next segment one spacing of 668 beyond the moved current segment.
		startingRoads[nextRoadIndex].transform.position = new Vector3(0f, startingRoads[currentRoadIndex].transform.position.y, startingRoads[currentRoadIndex].transform.position.z + 668);
		startingRoads[nextRoadIndex].transform.Find ("road").gameObject.SetActive (false);

		StartCoroutine (delayNdisableStartingRoads());

		return zDiff;
	}

	IEnumerator delayNdisableStartingRoads()
	{
		// Runs three seconds after jumpToGameplay, then deactivates every starting segment.
		yield return new WaitForSeconds (3f);

		for (int i = 0; i < startingRoads.Length; i++) {
			startingRoads [i].gameObject.SetActive (false);
		}
	}
}

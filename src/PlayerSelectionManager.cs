using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Contains all played characters, list all of the models in slot one by one downward
/// each model when instantiated communicates itself by itself i.e locatd in subclass 
/// </summary>
public class PlayerSelectionManager : MonoBehaviour
{
    public static PlayerSelectionManager instance;

    //subclasses of scroll Rect
    public Transform content;
    public Transform item;

    //our saved playlist
    public PlayerList playerPrefabs;
    //store players into a array, list as it will be easier then array to track data
    public List<GameObject> allPlayersList;

    float contentXPos;
    float cellSize;
    RectTransform contentRect;
    int scrollFlag = 0;
    Vector2 contentStoredPos;
    Coroutine lerpContentRoutine;

    string slotNamePrefix = "Player_";

    void Awake()
    {
        instance = this;

        if (playerPrefabs == null)
        {
            playerPrefabs = PlayerList.instance;
            if (PlayerList.instance == null)
            {
                Debug.LogError("PlayerList is not assign...start from MainScreen");
            }
        }
        // Must come before targetNumber is read, because Init loads the saved selection.
        PlayerPresfManager.Init(playerPrefabs.players.Count);

        PlayerSelectionData.targetNumber = PlayerPresfManager.selectedPlayerNum;

        for (int i = 0; i < playerPrefabs.players.Count; i++)
        {
            // One UI slot per player, named and numbered from 1 so the number matches the stats
            // array index.
            GameObject uiSlot = Instantiate(item.gameObject, item.position, item.rotation);
            uiSlot.name = slotNamePrefix + (i + 1);
            uiSlot.transform.SetParent(content);

            uiSlot.GetComponent<PlayerSelectionData>().number = i + 1;
            uiSlot.GetComponent<RectTransform>().localPosition = Vector3.zero;
            uiSlot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            GameObject player = Instantiate(playerPrefabs.players[i].gameObject, playerPrefabs.players[i].transform.position, playerPrefabs.players[i].transform.rotation);
            player.transform.SetParent(uiSlot.transform);

            allPlayersList.Add(uiSlot);

            // Set before any slot's Start runs, which reads it to get the PlayerData.
            uiSlot.GetComponent<PlayerSelectionData>().playerSampleRef = player.gameObject;

        }

        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        float totalCellSizeY = grid.cellSize.y + grid.spacing.y;
        float totalcellSizeX = grid.cellSize.x + grid.spacing.x;

        //btw 10f is just to ensure the size of object covering the content i.e idealcontentSize + given ffsetvalue
        float offsetForCellSizeY = playerPrefabs.players.Count % 2 == 0 ? 10 : grid.cellSize.y + 10f;
        float offsetForCellSizeX = playerPrefabs.players.Count % 2 == 0 ? 50 : grid.cellSize.x + 50f;
        //then change the height of parent obj as well i.e content
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(totalcellSizeX * playerPrefabs.players.Count + offsetForCellSizeX, offsetForCellSizeY + 170);

        contentRect = content.GetComponent<RectTransform>();
        contentXPos = contentRect.anchoredPosition.x;
        cellSize = totalcellSizeX;
    }

    // Use this for initialization    
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoToMainMenu()
    {
        MainMenu();
    }

    //Change content position to selected play number 
    public void ChangeContentPositionOnSelectedPlayer(int selectedPlayerNumber)
    {
        if (selectedPlayerNumber >= 2 && selectedPlayerNumber <= playerPrefabs.players.Count)
        {
            float startPointPos = contentXPos;

            // Player 2 maps to the start position; each later number shifts left by one cell, so
            // player 4 moves by 2*cellSize.
            int colMultiplier = (selectedPlayerNumber - 2);

            float finalPos = startPointPos - (colMultiplier) * cellSize;
            Vector2 target = new Vector2(finalPos, content.GetComponent<RectTransform>().anchoredPosition.y);

            // The previous glide is stopped so two coroutines never pull the content toward
            // different targets.
            if (lerpContentRoutine != null)
            {
                StopCoroutine(lerpContentRoutine);
            }
            lerpContentRoutine = StartCoroutine(LerpContentPos(target));


        }
    }

    IEnumerator LerpContentPos(Vector2 toPos)
    {
        float startTime = Time.time;
        //as we are lerping in less then 2 sec ..so it will transfer to our position in less then 2 sec-
        float endTime = 0.8f;
        // Eases by 5*deltaTime each frame for 0.8 s, so it may stop short of the exact target.
        while (Time.time - startTime < endTime)
        {
            content.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(content.GetComponent<RectTransform>().anchoredPosition, toPos, 5f * Time.deltaTime);
            yield return null;
        }
    }

    //called from inside inditivaul player class
    public void ResetScalingOnOtherPlayers(int tappedIndexNo)
    {
        for (int i = 0; i < allPlayersList.Count; i++)
        {
            // tappedIndexNo is 1-based, so list index i matches player i+1.
            if (i == tappedIndexNo - 1)
            {
                allPlayersList[i].GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            }
            else
            {
                allPlayersList[i].GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
            }

        }
    }

    #region Manage dragFlag

    //its scroll ubject on tabing i.e scroll Rect property to check if we are dragging it
    //this code is to make sure that we are using only one property at a time
    //we are using our delta and scroll rect b tween at one time
    public void OnBeginDrag()
    {
        scrollFlag = 0;
    }

    public void OnEndDrag()
    {
        scrollFlag = 1;
        contentStoredPos = contentRect.anchoredPosition;
    }


    #endregion

    public void MainMenu()
    {
        // The level manager is cleared and destroyed before the reload, and the "calledByPs" flag
        // is set so the next scene knows where it came from.
        LevelSelectionUImanager.levelLoaded = false;

        Destroy(LevelSelectionUImanager.instance.gameObject);

        PlayerPrefs.SetInt("calledByPs", 1);

        Application.LoadLevel("FirstScene");


    }

    /// <summary>
    /// This statis function is called from Level in frist level to handle , if we are playing with new character
    /// </summary>
    public static void CheckPlayingWithNewCharacter()
    {
        if (PlayerPresfManager.playersStatsValue != null)
        {
            // Moves a new, alerted character (2) to played (3) the first time it is used in a
            // level.
            if (PlayerPresfManager.playersStatsValue[PlayerSelectionData.targetNumber] == 2)
            {
                PlayerPresfManager.Prefs_SetPlayerStats(PlayerSelectionData.targetNumber, (int)PlayerStatsEnum.PlayerStats.playedWithNewCharcter);
            }
        }
    }

    /// <summary>
    /// Statis function , accessed from anywhere in the game to get current Player ID 
    /// </summary>
    /// <returns></returns>
    public static int GetSelectedPLayerNumber()
    {
        return PlayerPresfManager.Prefs_Selected_Player_Num;
    }
}

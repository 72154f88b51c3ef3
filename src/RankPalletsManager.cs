/*
 * Drives a five-row leaderboard panel in which row indexes 0 to 4 pair a position label with a
 * name label. Update refreshes the panel every 0.2 s of real time until it has made one refresh
 * with game over set. updatePallets chooses a layout from CheckPositionManager.playerRank: fixed
 * ranks 1 to 5; the top two plus the player's neighbours; or the top two plus the tail of the
 * field. Names are read from namesAsPerPositions, which RollOn fills as opponents are hit. Rows
 * whose name changes are animated by setNameLabel, and CreateGreyImage later lays a strike line
 * across a row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankPalletsManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; RollOn writes namesAsPerPositions through this reference.
    /// </summary>
    public static RankPalletsManager instance;

    public Text[] snoLabels;

    public Text[] positionLabels;

    public Text[] nameLabels;

    /// <summary>
    /// Indexed by zero-based rank, so getNameAt(n) is the name shown next to rank n + 1.
    /// </summary>
    public string[] namesAsPerPositions;

    float updateInterval;
    double lastRefreshTime;

    bool refreshStopped;
    GameObject crossLineImg;
    float wmult;
    float hmult;

    /// <summary>
    /// Once set, the game-over strike-line branches that test it no longer fire on later refreshes.
    /// </summary>
    bool redLineFlag;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        wmult = Screen.width / 480.0f;
        hmult = Screen.height / 320.0f;
        refreshStopped = false;
        redLineFlag = false;
    }

    // Update is called once per frame
    void Update()
    {
        double timeNow = Time.realtimeSinceStartup;

        // Uses real time, so the panel refreshes every 0.2 s even while timeScale is changed or
        // zero, until the refresh that strikes the names at game over.
        updateInterval = .2f;

        if (timeNow > lastRefreshTime + updateInterval && !refreshStopped)
        {
            lastRefreshTime = timeNow;
            updatePallets();
            // Read after the refresh, so exactly one refresh runs with gameOverFlag true before
            // refreshing stops.
            refreshStopped = GameManager.instance.gameOverFlag;
        }

    }

    void updatePallets()
    {
        // Tail layout, used when the player is at or past the last opponent: rows 2 to 4 show
        // ranks oppLength - 1 to oppLength + 1. With oppLength 10 and rank 10, the rows show 9,
        // 10, 11 with names at indexes 8, 9, 10.
        if (CheckPositionManager.playerRank >= CheckPositionManager.oppLength)
        {

            // "0" + (1) produces "01" and "02", a zero-padded form used only in this layout.
            positionLabels[0].text = "0" + (1);
            positionLabels[1].text = "0" + (2);

            positionLabels[2].text = "" + (CheckPositionManager.oppLength - 1);
            positionLabels[3].text = "" + (CheckPositionManager.oppLength);
            positionLabels[4].text = "" + (CheckPositionManager.oppLength + 1);

            nameLabels[0].text = getNameAt(0);
            nameLabels[1].text = getNameAt(1);

            // A row is re-animated only when its text differs from the stored name, so unchanged
            // rows are not flipped on every refresh.
            if (nameLabels[2].text != getNameAt(CheckPositionManager.oppLength - 2))
            {
                StartCoroutine(setNameLabel(2, getNameAt(CheckPositionManager.oppLength - 2)));
            }
            if (nameLabels[3].text != getNameAt(CheckPositionManager.oppLength - 1))
            {
                StartCoroutine(setNameLabel(3, getNameAt(CheckPositionManager.oppLength - 1)));

            }
            if (nameLabels[4].text != getNameAt(CheckPositionManager.oppLength))
            {
                StartCoroutine(setNameLabel(4, getNameAt(CheckPositionManager.oppLength)));
                if (CheckPositionManager.playerRank == CheckPositionManager.oppLength)
                {
                    StartCoroutine(CreateGreyImage(4));
                }
            }
            if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == CheckPositionManager.oppLength)
            {
                StartCoroutine(CreateGreyImage(3));
            }

            if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == CheckPositionManager.oppLength + 1)
            {
                // Guarded so that the game-over strike on row 4 is created once rather than on
                // each refresh.
                if(!redLineFlag)
                {
                    redLineFlag = true;
                    StartCoroutine(CreateGreyImage(4));
                }
                
            }
        }
        else if (CheckPositionManager.playerRank > 4)
        {
            positionLabels[0].text = "" + (1);
            positionLabels[1].text = "" + (2);

            positionLabels[2].text = "" + (CheckPositionManager.playerRank - 1);
            positionLabels[3].text = "" + (CheckPositionManager.playerRank);
            positionLabels[4].text = "" + (CheckPositionManager.playerRank + 1);

            nameLabels[0].text = getNameAt(0);
            nameLabels[1].text = getNameAt(1);

            if (nameLabels[2].text != getNameAt(CheckPositionManager.playerRank - 2))
            {
                StartCoroutine(setNameLabel(2, getNameAt(CheckPositionManager.playerRank - 2)));
            }
            if (nameLabels[3].text != getNameAt(CheckPositionManager.playerRank - 1))
            {
                StartCoroutine(ResetImageBackground(3));
                StartCoroutine(setNameLabel(3, getNameAt(CheckPositionManager.playerRank - 1)));

            }
            if (nameLabels[4].text != getNameAt(CheckPositionManager.playerRank))
            {
                StartCoroutine(ResetImageBackground(4));

                StartCoroutine(setNameLabel(4, getNameAt(CheckPositionManager.playerRank)));
                // When the player's own row changes, the row above is flipped again alongside it,
                // so the two swaps animate together.
                StartCoroutine(setNameLabel(3, getNameAt(CheckPositionManager.playerRank - 1)));
                StartCoroutine(CreateGreyImage(4));
            }
            if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank >= 4 && !MissedOppDashEffect.instance.missedFlag)
            {
                StartCoroutine(CreateGreyImage(3));
            }
        }
        else if (CheckPositionManager.playerRank <= 4)
        {

            positionLabels[0].text = "" + 1;
            positionLabels[1].text = "" + 2;
            positionLabels[2].text = "" + 3;
            positionLabels[3].text = "" + 4;
            positionLabels[4].text = "" + 5;

            if (nameLabels[0].text != getNameAt(0))
            {
                
                StartCoroutine(setNameLabel(0, getNameAt(0)));
                if (CheckPositionManager.playerRank == 1 && GameManager.instance.gameOverFlag)
                {
                    StartCoroutine(CreateGreyImage(0));
                    StartCoroutine(CreateGreyImage(4));
                }
            }
            if (nameLabels[1].text != getNameAt(1))
            {
                
                StartCoroutine(setNameLabel(1, getNameAt(1)));

                if (CheckPositionManager.playerRank == 1 || (GameManager.instance.gameOverFlag && !redLineFlag))
                {
                    redLineFlag = true;
                    StartCoroutine(CreateGreyImage(1));
                    StartCoroutine(CreateGreyImage(4));
                }
            }
            if (nameLabels[2].text != getNameAt(2))
            {
                // When the player is first, row 2 keeps its current name.
                if (CheckPositionManager.playerRank != 1)
                {
                    StartCoroutine(setNameLabel(2, getNameAt(2)));
                    if (CheckPositionManager.playerRank == 2 || (GameManager.instance.gameOverFlag && !redLineFlag))
                    {
                        redLineFlag = true;
                        StartCoroutine(CreateGreyImage(2));
                        StartCoroutine(CreateGreyImage(4));
                    }
                }


            }
            if (nameLabels[4].text != getNameAt(4))
            {
                // Row 4 is renamed only while the player is 4th, and row 3 further down only while
                // the player is 3rd.
                if (CheckPositionManager.playerRank == 4)
                {
                    StartCoroutine(setNameLabel(4, getNameAt(4)));
                    if (CheckPositionManager.playerRank == 4 || (GameManager.instance.gameOverFlag && !redLineFlag))
                    {
                        redLineFlag = true;
                        StartCoroutine(CreateGreyImage(4));
                    }


                }
            }

            if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == 2 && !MissedOppDashEffect.instance.missedFlag)
            {
                StartCoroutine(CreateGreyImage(1));
            }

            if (nameLabels[3].text != getNameAt(3))
            {
                if (CheckPositionManager.playerRank == 3)
                {
                    StartCoroutine(setNameLabel(3, getNameAt(3)));
                    if (CheckPositionManager.playerRank == 3 || (GameManager.instance.gameOverFlag && !redLineFlag))
                    {
                        redLineFlag = true;
                        StartCoroutine(CreateGreyImage(3));
                        StartCoroutine(CreateGreyImage(4));
                    }

                }
            }
            if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == 3 && !MissedOppDashEffect.instance.missedFlag)
            {
                StartCoroutine(CreateGreyImage(2));
            }
            if (GameManager.instance.gameOverFlag && CheckPositionManager.playerRank == 4 && !MissedOppDashEffect.instance.missedFlag)
            {
                StartCoroutine(CreateGreyImage(3));
                StartCoroutine(CreateGreyImage(4));
            }
        }



    }

    /// <summary>
    /// indx must lie inside namesAsPerPositions, or the lookup throws.
    /// </summary>
    string getNameAt(int indx)
    {
        return namesAsPerPositions[indx].ToString();
    }

    /// <summary>
    /// Stops any tween on the label and squashes it to zero height over 0.15 s. After 0.2 s it
    /// swaps the text and grows the label to (1.3, 1.2, 1). Where the new name is the player's, the
    /// row background gets the highlight colour with white text; otherwise the text is black on
    /// white.
    /// </summary>
    IEnumerator setNameLabel(int indx, string name)
    {
        Text nmLabel = nameLabels[indx];
        iTween.Stop(nmLabel.gameObject);
        iTween.ScaleTo(nmLabel.gameObject, iTween.Hash("scale", new Vector3(1, 0, 1), "time", .15f));
        yield return new WaitForSeconds(.2f);
        nmLabel.text = name;

        iTween.Stop(nmLabel.gameObject);
        iTween.ScaleTo(nmLabel.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.2f, 1), "time", .15f));

        if (name != null && name.CompareTo(CheckPositionManager.instance.playerName) == 0)
        {
            positionLabels[indx].transform.parent.GetComponent<Image>().color = new Color(0.3647059f, 0.1686275f, 0.3176471f, 1f);
            nmLabel.color = Color.white;

        }
        else
        {
            nmLabel.color = Color.black;
            positionLabels[indx].transform.parent.GetComponent<Image>().color = Color.white;
        }

    }

    /// <summary>
    /// The 0.3 s wait outlasts setNameLabel's 0.2 s text swap when both start in the same refresh,
    /// so the colour check in CreateRedLineImage reads the new name.
    /// </summary>
    IEnumerator CreateGreyImage(int index)
    {
        yield return new WaitForSeconds(0.3f);
        CreateRedLineImage(index);
    }

    IEnumerator ResetImageBackground(int index)
    {
        yield return null;
    }

    /// <summary>
    /// Each call adds a new GameObject under the row's parent; crossLineImg keeps only the latest
    /// one. The line is 88 * wmult wide and 3 high, offset 25 to the right.
    /// </summary>
    void CreateRedLineImage(int index)
    {
        crossLineImg = new GameObject("CrossLineImage");
        crossLineImg.gameObject.transform.SetParent(nameLabels[index].gameObject.transform.parent);
        crossLineImg.gameObject.AddComponent<Image>();
        crossLineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(25,0,0);
        crossLineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(88f * wmult, 3f);
        // The colour contrasts with the background that setNameLabel gave the row: white on the
        // player's highlighted row, the highlight colour on any other row.
        if (nameLabels[index].gameObject.GetComponent<Text>().text.CompareTo(CheckPositionManager.instance.playerName) == 0)
        {
            crossLineImg.gameObject.GetComponent<Image>().color = Color.white;
        }
        else
        {
            crossLineImg.gameObject.GetComponent<Image>().color = new Color(0.3647059f, 0.1686275f, 0.3176471f, 1f);
        }
    }

}

using UnityEngine;
using VacuumShaders.CurvedWorld.Example;

public class PlayerModelSelection : MonoBehaviour
{

    public GameObject[] playerModels;

    public static PlayerModelSelection instance;
    void Awake()
    {
        // The last one to wake overwrites the static, unlike PlayerList, which keeps the first.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

        if (SoundManager.instance != null)
        {
            // Mutes sound on this screen and stops the background track, but only if a
            // SoundManager exists.
            SoundManager.SoundVolume = 0;
            SoundManager.StopMusic("BgMusic4");
        }

    }

    // Update is called once per frame
    void Update()
    {
    }



    // called from each player before clicking on it
    public void ChangePlayerModelOnButtonClick(int index)
    {
        // Shows exactly the model at index and hides all others; an out-of-range index hides every
        // model.
        for (int i = 0; i < playerModels.Length; i++)
        {
            if (i == index)
            {
                playerModels[i].gameObject.SetActive(true);
            }
            else
            {
                playerModels[i].gameObject.SetActive(false);
            }
        }
    }

}

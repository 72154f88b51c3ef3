/*
 * Holds the ordered character list; the first instance to Awake becomes the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerList : MonoBehaviour
{
    public static PlayerList instance;
    public List<PlayerData> players;
    // Use this for initialization
    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
    }
}

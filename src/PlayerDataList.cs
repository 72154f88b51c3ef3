/*
 * An asset-menu ScriptableObject that stores a list of PlayerData components.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewPlayerDataList", menuName = "PlayerDataList")]
public class PlayerDataList : ScriptableObject
{
    public List<PlayerData> playersData;
}

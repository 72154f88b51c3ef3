/*
 * Fills each opponent slot from CheckPositionManager with a random bike prefab, leaving out the
 * one at the player's selected number. It then wires each bike's animation, particles and ragdoll
 * into the slot's MissedOppDashEffect and its RollOn.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentInitializer : MonoBehaviour
{
    public List<GameObject> enemyPrefabs;
    float ragdollScalingFactor = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        // With 4 prefabs and player 2, entry 1 is removed, and Random.Range(0, 3) later picks from
        // the remaining three.
        enemyPrefabs.RemoveAt(enemyPrefabs.IndexOf(enemyPrefabs[PlayerPresfManager.Prefs_Selected_Player_Num - 1].gameObject));
        foreach (Transform opp in CheckPositionManager.instance.opponents)
        {
            
            GameObject bike = Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Count)], opp.transform.position, Quaternion.identity);
            bike.transform.SetParent(opp);
            // SetParent keeps the world pose, so the local pose is set afterwards to seat the bike
            // in the slot.
            bike.transform.localPosition = new Vector3(0, -0.0086f, -0.0013f);
            bike.transform.localRotation = Quaternion.Euler(0f, 93.616f, 0);
            bike.transform.localScale = new Vector3(x: 0.00509f, y: 0.00509f, z: 0.00509f);

            // The slot must hold MissedOppDashEffect, and the prefab must have BikeRefHolder.
            MissedOppDashEffect enemyEffectController = opp.GetComponent<MissedOppDashEffect>();
            BikeRefHolder bikeRefHolder = bike.GetComponent<BikeRefHolder>();
            RollOn enemyRollOn = enemyEffectController.oppRollon;
            enemyEffectController.enemyAnim = bikeRefHolder.PlayerMainBody.GetComponent<Animation>();
            enemyEffectController.enemyParticles = bikeRefHolder.chainParticles;
            enemyRollOn.enemyRag = bikeRefHolder.Dummy;
            enemyRollOn.mainEnemy = bikeRefHolder.PlayerMainBody;
            Vector3 enemyLocalScale = enemyRollOn.enemyRag.transform.localScale;
            // The factor is added rather than multiplied, so a ragdoll at scale 1 becomes 1.5 on
            // each axis.
            enemyRollOn.enemyRag.transform.localScale = new Vector3((enemyLocalScale.x + ragdollScalingFactor), (enemyLocalScale.y + ragdollScalingFactor), (enemyLocalScale.z + ragdollScalingFactor));
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}

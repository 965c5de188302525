/*
 * Keeps this object above the player each LateUpdate, copying the player's X and Z but keeping its
 * own height.
 */
using UnityEngine;
using CnControls;
using LowPolyWater;
using Digger.Modules.Core.Sources;

public class Moon : MonoBehaviour
{
    public GameObject player;
    void LateUpdate()
    {
        gameObject.transform.position = new Vector3(player.transform.position.x, gameObject.transform.position.y, player.transform.position.z);
    }
}

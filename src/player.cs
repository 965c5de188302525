/*
 * Holds one public flag, players, and has no behaviour of its own.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    public bool players;

}

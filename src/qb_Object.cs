/*
 * Empty MonoBehaviour with an empty public constructor; it holds no data or behaviour.
 */
using UnityEngine;

public class qb_Object : MonoBehaviour
{
    public qb_Object()
    {
    }
}

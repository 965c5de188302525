/*
 * Switches on this object's SpriteRenderer when the scene starts.
 */
using UnityEngine;


    public class mapa : MonoBehaviour
    {
    private void Start()
    {
       GetComponent<SpriteRenderer>().enabled = true;
    }




}

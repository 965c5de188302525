/*
 * Only holds a public Luchnik flag, editable in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class Bandos : MonoBehaviour {

	public bool Luchnik;

}

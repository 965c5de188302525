using UnityEngine;

/// <summary>
/// Switches moos on once when the scene starts.
/// </summary>
public class Moonas : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject moos;
    void Start()
    {
        moos.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

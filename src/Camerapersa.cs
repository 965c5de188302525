/*
 * Drives camera effects tied to where the camera is: view distance from saved settings, cave
 * lighting, an underwater Fisheye and a darkening overlay. Entering a trigger named Cave darkens
 * ambient light and shows incave; leaving restores the ambient colors from cols. While incave is
 * shown, Update sets the incaves image alpha to 0 when torch is active and to 0.3 when it is not.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
public class Camerapersa : MonoBehaviour
{

    public GameObject incave;
    public Image incaves;
    public GameObject torch;
    public Color[] cols;
    // Use this for initialization
    void Start()
    {

        // For Grafika 0 to 5, the far clip plane is Dist times 100, so Dist 5 gives 500; any other
        // Grafika value keeps the camera's own setting.
        if (PlayerPrefs.GetInt("Grafika:") == 0)
        { GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100; }
        if (PlayerPrefs.GetInt("Grafika:") == 1)
        { GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100; }
        if (PlayerPrefs.GetInt("Grafika:") == 2)
        { GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100; }
        if (PlayerPrefs.GetInt("Grafika:") == 3)
        { GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100; }
        if (PlayerPrefs.GetInt("Grafika:") == 4)
        { GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100; }
        if (PlayerPrefs.GetInt("Grafika:") == 5)
        { GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100; }
    }

    // Update is called once per frame
    void Update()
    {
        if (torch.activeInHierarchy)
        { if (incaves.GetComponent<Image>().color.a != 0 && incave.activeInHierarchy)
            { Color i = incaves.GetComponent<Image>().color; i.a = 0; incaves.GetComponent<Image>().color = i; } }
        if (!torch.activeInHierarchy)
        {
            if (incaves.GetComponent<Image>().color.a != 0.3f && incave.activeInHierarchy)
            { Color i = incaves.GetComponent<Image>().color; i.a = 0.3f; incaves.GetComponent<Image>().color = i; }
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Cave")
        {
            RenderSettings.ambientEquatorColor = new Color(0.1f,0.1f,0.1f);
            RenderSettings.ambientGroundColor = new Color(0.1f, 0.1f, 0.1f);
            RenderSettings.ambientSkyColor = new Color(0.1f, 0.1f, 0.1f);
            incave.SetActive(true);
        }
        if (other.tag=="Water")
        {
            GetComponent<Fisheye>().enabled=true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.name == "Cave")
        {
            incave.SetActive(false);
            // cols must hold at least three colors, used in turn as equator, ground and sky. The
            // ambient values from before entering are not kept.
            RenderSettings.ambientEquatorColor = cols[0];
            RenderSettings.ambientGroundColor = cols[1];
            RenderSettings.ambientSkyColor = cols[2];
        }
        if (other.tag == "Water")
        {
            GetComponent<Fisheye>().enabled = false;
        }
    }
}

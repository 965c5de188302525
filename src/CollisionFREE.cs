/*
 * Draws a box with a message and two buttons while a Player-tagged collider is inside this
 * trigger, in Russian or English. Start picks the language from the "Lan:" preference. The trigger
 * callbacks set ShowDialogue, and OnGUI draws from ShowDialogue and ru on each GUI event. The
 * first button opens a store page in the browser. The second only clears ShowDialogue, so the box
 * returns on the next entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollisionFREE : MonoBehaviour
{
    public GUIStyle styleknop;
    public GUIStyle stylelab;
    public GUIStyle stylebox;
    public GUISkin GuiSkinObject;
    public bool ShowDialogue; // ДИАЛОГОВОЕ ОКНО
    public bool ru;

    void Start()
    {
        // Only the values 1 and 2 change ru. Any other value, including the 0 returned for a
        // missing key, leaves the inspector value.
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            ru = true;
        }

        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            ru = false;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            ShowDialogue = true;
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.tag == "Player")
        {
            ShowDialogue = false;
        }

    }

    void OnGUI()
    {

        if ((ShowDialogue) && (ru))
        {

            // Every size scales with the screen. At 1920x1080 the label font is 60 and the button
            // font 45, and after the int casts truncate, the box is 1536x702 at (213, 183).
            int size3 = (Screen.height / 18);
            int size4 = (Screen.height / 24);
            stylelab.fontSize = size3;
            styleknop.fontSize = size4;
            GUI.Box(new Rect((int)(Screen.width * 0.111f), (int)(Screen.height * 0.17f), (int)(Screen.width * 0.8f), (int)(Screen.height * 0.65f)), string.Empty, stylebox);
            GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.207f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.25f)), "Остальная часть недоступна в этой версии,\nдля дальнейшей игры вам необходимо\nприобрести платную версию.", stylelab);

            if (GUI.Button(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.475f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.07f)), "Купить.", styleknop))
            {

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtatix.oldman");
            }

            // This button sits in the same column as the first, 0.09 of the height lower. Buttons
            // are 0.07 high, so at 1080 rows the gap is 97 - 75 = 22 pixels.
            if (GUI.Button(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.475f) + (int)(Screen.height * 0.09f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.07f)), "Выйти.", styleknop))
            {

                ShowDialogue = false;
            }


        }

        // Mirrors the Russian branch with English text. The two ru conditions never both hold, so
        // only one box is drawn.
        if ((ShowDialogue) && (!ru))
        {

            int size3 = (Screen.height / 18);
            int size4 = (Screen.height / 24);
            stylelab.fontSize = size3;
            styleknop.fontSize = size4;
            GUI.Box(new Rect((int)(Screen.width * 0.111f), (int)(Screen.height * 0.17f), (int)(Screen.width * 0.8f), (int)(Screen.height * 0.65f)), string.Empty, stylebox);
            GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.207f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.25f)), "The rest of the map is locked in this version,\nfor futher play you should\nbuy paid version of this game.", stylelab);

            if (GUI.Button(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.475f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.07f)), "Buy.", styleknop))
            {

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtatix.oldman");
            }

            if (GUI.Button(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.475f) + (int)(Screen.height * 0.09f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.07f)), "Quit.", styleknop))
            {

                ShowDialogue = false;
            }


        }

    }
}

/*
 * Drives the main menu. Start loads saved settings into the UI, and each frame Update writes
 * slider and toggle values back to PlayerPrefs and reacts to named CnInputManager buttons. The
 * quality preset stored as "Grafika:" (0 to 5) chooses the Unity quality level and supplies
 * default render scale and distance values whenever the stored ones are 0, which is also what
 * PlayerPrefs returns for a missing key. Buttons open and close the game and settings panels,
 * switch language panels and apply presets. They also mark a save slot for loading by setting
 * "Najato:" or "Najato1:", which Luchnik reads when its Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using Digger.Modules.Core.Sources;
using LowPolyWater;

public class Menu : MonoBehaviour
{
    public GameObject Game;
    public GameObject GameProd;
    /// <summary>
    /// Shown when a new game starts or a save slot is chosen.
    /// </summary>
    public GameObject Loading;
    /// <summary>
    /// Grafen and Grafen1 are the two settings pages. Button and BT belong to the first, Button1
    /// and BT1 to the second, and each pair is shown and hidden together with its page.
    /// </summary>
    public GameObject Grafen;
    public GameObject Grafen1;
    public Image Button;
    public GameObject BT;
    public Image Button1;
    public GameObject BT1;
    public Slider slider;
    public Text valuevol;
    public Slider chuv;
    public Toggle FPS;
    public Toggle Grass;
    public Toggle colours;
    public Text valuechuv;
    /// <summary>
    /// resol and far hold fractions: the presets below set them between 0.65 and 1, and far is
    /// displayed multiplied by 100.
    /// </summary>
    public Slider resol;
    public Text valueres;
    public Slider far;
    public Text farre;
    /// <summary>
    /// Set to 1 when save slot one or two is chosen, and copied into "Najato:" or "Najato1:".
    /// </summary>
    public int naj;
    public int naj1;
    /// <summary>
    /// otkr tracks whether a game panel is open and otkr1 whether the settings pages are open; the
    /// Igra and Nastroyki buttons toggle on them.
    /// </summary>
    public bool otkr;
    public bool otkr1;
    /// <summary>
    /// Copy of "First:"; 0 means the menu has never run, and Update then sets full volume once.
    /// </summary>
    public int first;
    public int graf;
    /// <summary>
    /// changing, changings and chang hold a pending language switch: whether one is running, the
    /// seconds left, and the target language (1 or 2).
    /// </summary>
    bool changing;
    float changings;
    int chang;
    /// <summary>
    /// Lang[0] is shown while no language is stored; Lang[1] and Lang[2] go with "Lan:" values 1
    /// and 2.
    /// </summary>
    public GameObject[] Lang;
    // Start is called before the first frame update
    void Start()
    {
        // When "Srob:" reads 0, as on the first run, the current screen size is recorded;
        // SetResolution below then reuses that stored size.
        if (PlayerPrefs.GetInt("Srob:") == 0)
        {
            PlayerPrefs.SetInt("Width:", Screen.width);
            PlayerPrefs.SetInt("Height:", Screen.height);
            PlayerPrefs.SetInt("Srob:", 1);
        }
        if (PlayerPrefs.GetInt("Lan:") == 0)
        {
            Lang[0].SetActive(true);
            Lang[1].SetActive(false);
            Lang[2].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            Lang[1].SetActive(true);
            Lang[2].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            Lang[2].SetActive(true);
            Lang[1].SetActive(false);
        }
        // A stored distance of 0 counts as unset, so the preset's default is used: 0.65 for
        // presets 0 and 1, 0.7 for 2, 0.75 for 3, 0.8 for 4 and 1 for 5.
        if (PlayerPrefs.GetFloat("Dist:") == 0)
        {
            if (PlayerPrefs.GetInt("Grafika:") == 0)
            {
                far.value = 0.65f;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 1)
            {
                far.value = 0.65f;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 2)
            {
                far.value = 0.7f;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 3)
            {
                far.value = 0.75f;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 4)
            {
                far.value = 0.8f;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 5)
            {
                far.value = 1;
            }
        }
        else
        {
            far.value = PlayerPrefs.GetFloat("Dist:");
        }
        // Always fullscreen, at the size recorded when "Srob:" was 0 rather than the current
        // screen size.
        Screen.SetResolution(PlayerPrefs.GetInt("Width:"), PlayerPrefs.GetInt("Height:"), true);
        slider.value = PlayerPrefs.GetFloat("Valuevol:");
        resol.value = PlayerPrefs.GetFloat("Valueres:");
        chuv.value = PlayerPrefs.GetFloat("Valuechuv:");
        first = PlayerPrefs.GetInt("First:");
        // Sensitivity falls back to 0.37 when nothing is stored.
        if (PlayerPrefs.GetFloat("Valuechuv:") == 0)
        {
            chuv.value = 0.37f;
        }
        AudioListener.volume = PlayerPrefs.GetFloat("Valuevol:");
        // Each preset maps to a Unity quality level and, if no render scale is stored, to a
        // default of 0.65 for presets 0 to 2, 0.7 for 3, or 0.75 for 4 and 5.
        if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            QualitySettings.currentLevel = QualityLevel.Fastest;
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.65f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            QualitySettings.currentLevel = QualityLevel.Fast;
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.65f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            QualitySettings.currentLevel = QualityLevel.Simple;
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.65f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 3)
        {
            QualitySettings.currentLevel = QualityLevel.Good;
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.7f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 4)
        {
            QualitySettings.currentLevel = QualityLevel.Beautiful;
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.75f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 5)
        {
            QualitySettings.currentLevel = QualityLevel.Fantastic;
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.75f;
            }
        }

        // Toggles are restored from 1 or 0; any other stored value leaves the toggle as it was set
        // in the scene.
        if (PlayerPrefs.GetInt("FPS:") == 1)
        {
            FPS.isOn = true;
        }

        if (PlayerPrefs.GetInt("FPS:") == 0)
        {
            FPS.isOn = false;
        }

        if (PlayerPrefs.GetInt("Grass:") == 1)
        {
            Grass.isOn = true;
        }

        if (PlayerPrefs.GetInt("Grass:") == 0)
        {
            Grass.isOn = false;
        }

        if (PlayerPrefs.GetInt("Colours:") == 1)
        {
            colours.isOn = true;
        }

        if (PlayerPrefs.GetInt("Colours:") == 0)
        {
            colours.isOn = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Repeats Start's render scale defaults each frame, so a stored 0 is replaced by the
        // preset's value before it is written back below.
        if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.65f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.65f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.65f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 3)
        {
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.7f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 4)
        {
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.75f;
            }
        }

        if (PlayerPrefs.GetInt("Grafika:") == 5)
        {
            if (PlayerPrefs.GetFloat("Valueres:") == 0)
            {
                resol.value = 0.75f;
            }
        }

        // Writes the slider to PlayerPrefs and reads it straight back, so the stored value follows
        // the slider every frame.
        PlayerPrefs.SetFloat("Valueres:", resol.value);
        resol.value = PlayerPrefs.GetFloat("Valueres:");

        // Shown as a percentage: a slider value of 0.75 displays as 75.
        valuevol.text = "" + slider.value * 100;
        PlayerPrefs.SetFloat("Valuevol:", slider.value);
        AudioListener.volume = slider.value;
        valuechuv.text = "" + chuv.value;
        valueres.text = "" + resol.value;
        PlayerPrefs.SetFloat("Valuechuv:", chuv.value);
        AudioListener.volume = slider.value;
        // A positive distance is saved. At 0 the preset default is put on the slider without
        // saving, and the next frame saves it because it is then positive. Example: preset 3 with
        // the slider dragged to 0 gives 0.75, shown as 75.
        if (far.value > 0)
        {
            PlayerPrefs.SetFloat("Dist:", far.value);
            farre.text = "" + far.value * 100;
        }
        else
        {
            if (PlayerPrefs.GetInt("Grafika:") == 0)
            {
                far.value = 0.65f;
                farre.text = "" + far.value * 100;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 1)
            {
                far.value = 0.65f;
                farre.text = "" + far.value * 100;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 2)
            {
                far.value = 0.7f;
                farre.text = "" + far.value * 100;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 3)
            {
                far.value = 0.75f;
                farre.text = "" + far.value * 100;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 4)
            {
                far.value = 0.8f;
                farre.text = "" + far.value * 100;
            }
            if (PlayerPrefs.GetInt("Grafika:") == 5)
            {
                far.value = 1;
                farre.text = "" + far.value * 100;
            }
        }
        // Once a language is set, a press starts a 0.2 s countdown in frame time. Further presses
        // are ignored until it runs out. These come before the first choice below, so the press
        // that first sets a language does not also start the switch.
        if (CnInputManager.GetButtonDown("Rus") && PlayerPrefs.GetInt("Lan:") != 0 && changing == false)
        {
            changings = 0.2f;
            chang = 1;
            changing = true;
        }
        if (CnInputManager.GetButtonDown("Eng") && PlayerPrefs.GetInt("Lan:") != 0 && changing == false)
        {
            changings = 0.2f;
            chang = 2;
            changing = true;
        }
        // With no language stored, Rus or Eng applies at once and stores 1 or 2.
        if (CnInputManager.GetButtonDown("Rus") && PlayerPrefs.GetInt("Lan:") == 0)
        {
            Lang[0].SetActive(false);
            Lang[1].SetActive(true);
            Lang[2].SetActive(false);
            PlayerPrefs.SetInt("Lan:", 1);
        }
        if (CnInputManager.GetButtonDown("Eng") && PlayerPrefs.GetInt("Lan:") == 0)
        {
            Lang[0].SetActive(false);
            Lang[2].SetActive(true);
            Lang[1].SetActive(false);
            PlayerPrefs.SetInt("Lan:", 2);
        }

        // Example: after a Rus press, changings counts down from 0.2; once it reaches 0 or below,
        // chang 1 stores "Lan:" as 1, shows Lang[1] and ends the switch.
        if (changing == true)
        {
            changings -= Time.deltaTime;
            if (changings <= 0)
            {
                if (chang == 2)
                {
                    PlayerPrefs.SetInt("Lan:", 2);
                    Lang[2].SetActive(true);
                    Lang[1].SetActive(false);
                    changing = false;
                }

                if (chang == 1)
                {
                    PlayerPrefs.SetInt("Lan:", 1);
                    Lang[1].SetActive(true);
                    Lang[2].SetActive(false);
                    changing = false;
                }
            }
        }

        // Writes the first-run key that Start reads before recording the screen size, then closes
        // the application.
        if (CnInputManager.GetButtonDown("Viytiizigri"))
        {
            PlayerPrefs.SetFloat("Srob:", 0);
            Application.Quit();
        }
        // Only on the very first run: volume starts at full and "First:" is stored, so this
        // happens once.
        if (first == 0)
        {
            PlayerPrefs.SetInt("First:", 1);
            PlayerPrefs.SetFloat("Valuevol:", 1);
            slider.value = 1;
            AudioListener.volume = slider.value;
            first = 1;
        }
        // Toggles the new-game panel. Opening it closes both settings pages; closing it also hides
        // the continue panel.
        if (CnInputManager.GetButtonDown("Igra"))
        {
            if (otkr == false)
            {
                Game.SetActive(true);
                Grafen.SetActive(false);
                Button.enabled = false;
                Button.raycastTarget = false;
                BT.SetActive(false);
                Grafen1.SetActive(false);
                otkr1 = false;
                otkr = true;
                Button1.enabled = false;
                BT1.SetActive(false);
                Button1.raycastTarget = false;
            }
            else
            {
                Game.SetActive(false);
                GameProd.SetActive(false);
                Grafen.SetActive(false);
                Button.enabled = false;
                Button.raycastTarget = false;
                BT.SetActive(false);
                Grafen1.SetActive(false);
                otkr = false;
                otkr1 = false;
                Button1.enabled = false;
                BT1.SetActive(false);
                Button1.raycastTarget = false;
            }
        }
        // Shows Loading and clears otkr, so the next Igra press opens the game panel again.
        if (CnInputManager.GetButtonDown("NovIgra"))
        {
            otkr = false;
            Loading.SetActive(true);
        }

        // otkr is cleared and then set again, so this always shows the continue panel and leaves
        // otkr true.
        if (CnInputManager.GetButtonDown("ProdIgru"))
        {
            otkr = false;
            if (otkr == false)
            {
                GameProd.SetActive(true);
                otkr = true;
            }
        }

        // A slot can be loaded only when its stored HP is above 0; a missing key reads as 0, so an
        // empty slot does nothing. The flag set here is what Luchnik.Start checks to restore slot
        // "r".
        if (CnInputManager.GetButtonDown("1s"))
        {
            if (PlayerPrefs.GetFloat("HP:") > 0)
            {
                Loading.SetActive(true);
                naj = 1;
                PlayerPrefs.SetInt("Najato:", naj);
            }
        }

        // Second slot: checks "HP1:" and sets "Najato1:", which selects slot "g" in Luchnik.Start.
        if (CnInputManager.GetButtonDown("2s"))
        {
            if (PlayerPrefs.GetFloat("HP1:") > 0)
            {
                Loading.SetActive(true);
                naj1 = 1;
                PlayerPrefs.SetInt("Najato1:", naj1);
            }
        }

        // Switches between the two settings pages; each page's image is disabled and taken out of
        // raycasts together with its page, so a hidden page cannot take clicks.
        if (CnInputManager.GetButtonDown("Dop"))
        {
            if (Grafen.activeInHierarchy == true)
            {
                Grafen.SetActive(false);
                Button.enabled = false;
                BT.SetActive(false);
                Button.raycastTarget = false;
                Grafen1.SetActive(true);
                Button1.enabled = true;
                BT1.SetActive(true);
                Button1.raycastTarget = true;
            }
            else
            {
                Grafen1.SetActive(false);
                Button1.enabled = false;
                BT1.SetActive(false);
                Button1.raycastTarget = false;
                Grafen.SetActive(true);
                Button.enabled = true;
                Button.raycastTarget = true;
                BT.SetActive(true);
            }
        }
        // Toggles the settings. Opening shows the first page and closes the game panels; closing
        // hides both pages and their buttons.
        if (CnInputManager.GetButtonDown("Nastroyki"))
        {
            if (otkr1 == false)
            {
                Grafen.SetActive(true);
                Button.enabled = true;
                Button.raycastTarget = true;
                BT.SetActive(true);
                Grafen1.SetActive(false);
                Game.SetActive(false);
                GameProd.SetActive(false);
                otkr = false;
                otkr1 = true;
            }
            else
            {
                Grafen.SetActive(false);
                Button.enabled = false;
                BT.SetActive(false);
                Button.raycastTarget = false;
                Grafen1.SetActive(false);
                Game.SetActive(false);
                GameProd.SetActive(false);
                otkr1 = false;
                otkr = false;
                Button1.enabled = false;
                BT1.SetActive(false);
                Button1.raycastTarget = false;
            }
        }
        // Each preset button sets the quality level, stores its index in "Grafika:", and sets
        // render scale, distance and grass. Presets 0 and 1 turn grass off; presets 2 to 5 turn it
        // on.
        if (CnInputManager.GetButtonDown("LowPreset"))
        {
            QualitySettings.currentLevel = QualityLevel.Fastest;
            graf = 0;
            PlayerPrefs.SetInt("Grafika:", graf);
            resol.value = 0.65f;
            far.value = 0.65f;
            farre.text = "" + far.value * 100;
            PlayerPrefs.SetFloat("Valueres:", resol.value);
            PlayerPrefs.SetInt("Grass:", 0);
            Grass.isOn = false;
        }
        if (CnInputManager.GetButtonDown("Lmed"))
        {
            QualitySettings.currentLevel = QualityLevel.Fast;
            graf = 1;
            PlayerPrefs.SetInt("Grafika:", graf);
            resol.value = 0.65f;
            far.value = 0.65f;
            farre.text = "" + far.value * 100;
            PlayerPrefs.SetFloat("Valueres:", resol.value);
            PlayerPrefs.SetInt("Grass:", 0);
            Grass.isOn = false;
        }
        if (CnInputManager.GetButtonDown("Medium"))
        {
            QualitySettings.currentLevel = QualityLevel.Simple;
            graf = 2;
            PlayerPrefs.SetInt("Grafika:", graf);
            resol.value = 0.65f;
            far.value = 0.7f;
            farre.text = "" + far.value * 100;
            PlayerPrefs.SetFloat("Valueres:", resol.value);
            PlayerPrefs.SetInt("Grass:", 1);
            Grass.isOn = true;
        }
        if (CnInputManager.GetButtonDown("Hmed"))
        {
            QualitySettings.currentLevel = QualityLevel.Good;
            graf = 3;
            PlayerPrefs.SetInt("Grafika:", graf);
            resol.value = 0.7f;
            far.value = 0.75f;
            farre.text = "" + far.value * 100;
            PlayerPrefs.SetFloat("Valueres:", resol.value);
            PlayerPrefs.SetInt("Grass:", 1);
            Grass.isOn = true;
        }
        if (CnInputManager.GetButtonDown("High"))
        {
            QualitySettings.currentLevel = QualityLevel.Beautiful;
            graf = 4;
            PlayerPrefs.SetInt("Grafika:", graf);
            resol.value = 0.75f;
            far.value = 0.8f;
            farre.text = "" + far.value * 100;
            PlayerPrefs.SetFloat("Valueres:", resol.value);
            PlayerPrefs.SetInt("Grass:", 1);
            Grass.isOn = true;
        }
        if (CnInputManager.GetButtonDown("Ultra"))
        {
            QualitySettings.currentLevel = QualityLevel.Fantastic;
            graf = 5;
            PlayerPrefs.SetInt("Grafika:", graf);
            resol.value = 0.75f;
            far.value = 1;
            farre.text = "" + far.value * 100;
            PlayerPrefs.SetFloat("Valueres:", resol.value);
            PlayerPrefs.SetInt("Grass:", 1);
            Grass.isOn = true;
        }

        // Toggle states are saved as 1 or 0 every frame, including changes made by the preset
        // buttons above in the same frame.
        if (FPS.isOn)
        {
            PlayerPrefs.SetInt("FPS:", 1);
        }

        if (!FPS.isOn)
        {
            PlayerPrefs.SetInt("FPS:", 0);
        }

        if (Grass.isOn)
        {
            PlayerPrefs.SetInt("Grass:", 1);
        }

        if (!Grass.isOn)
        {
            PlayerPrefs.SetInt("Grass:", 0);
        }

        if (colours.isOn)
        {
            PlayerPrefs.SetInt("Colours:", 1);
        }

        if (!colours.isOn)
        {
            PlayerPrefs.SetInt("Colours:", 0);
        }
    }
}

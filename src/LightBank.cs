/*
 * Drives a fill light and a key light. Each light takes its color by index from a shared list and
 * turns a position fraction into a rotation of its anchor. Start restores all four values from
 * PlayerPrefs, then UpdateLightBank applies them and UpdateColorButtons paints the swatches. The
 * color setters and the slider callback change state, reapply it and save it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LightBank : MonoBehaviour
{

    /// <summary>
    /// Both button lists and both saved color indices index into this list, so it needs at least as
    /// many entries as the longer button list.
    /// </summary>
    public List<Color> colors;

    public Transform fillLightAnchor;
    public Light fillLight;
    public List<Button> fillLightColorButtons;
    public Slider fillLightPositionSlider;

     public Transform keyLightAnchor;
    public Light keyLight;
    public List<Button> keyLightColorButtons;
    public Slider keyLightPositionSlider;

    float fillLightPosition;
    int fillLightColor;

    float keyLightPosition;
    int keyLightColor;

    // Use this for initialization
    void Start()
    {
        fillLightPosition = PlayerPrefs.GetFloat("fillLightPosition", 0.5f);
        // Moving the fill slider fires the shared position callback, which saves the key slider's
        // value as well, so the saved key position is read first.
        float savedKeyLightPosition = PlayerPrefs.GetFloat("keyLightPosition", 0);
        fillLightPositionSlider.value = fillLightPosition;
        // Without saved values, the fill light uses colors[3] and the key light uses colors[0].
        fillLightColor = PlayerPrefs.GetInt("fillLightColor", 3);

        keyLightPosition = savedKeyLightPosition;
        keyLightPositionSlider.value = keyLightPosition;
        keyLightColor = PlayerPrefs.GetInt("keyLightColor", 0);

        UpdateLightBank();
        UpdateColorButtons();
    }

    /// <summary>
    /// Builds a new twelve-entry list on each call: black, white and gray, then nine hues.
    /// </summary>
    public static List<Color> DefaultColors()
    {
        var toReturn = new List<Color>();

        toReturn.Add(Color.black);
        toReturn.Add(Color.white);
        toReturn.Add(Color.gray);

        toReturn.Add(Color.cyan);
        toReturn.Add(new Color(0, 0.5f, 1, 1));
        toReturn.Add(Color.blue);

        toReturn.Add(new Color(0.5f, 0, 1, 1));
        toReturn.Add(Color.magenta);
        toReturn.Add(Color.red);

        toReturn.Add(new Color(1, 0.5f, 0, 1));
        toReturn.Add(Color.yellow);
        toReturn.Add(Color.green);

        return toReturn;
    }

    void UpdateColorButtons()
    {
        for (int i = 0; i < fillLightColorButtons.Count; i++)
        {
            Button button = fillLightColorButtons[i];
            Image buttonImage = button.GetComponent<Image>();
            buttonImage.color = colors[i];
            // The current choice is drawn at 80% size and made non-interactable, so it appears
            // pressed and cannot be picked again.
            if (i == fillLightColor)
                button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            else
                button.transform.localScale = new Vector3(1, 1, 1);
            button.interactable = i != fillLightColor;
        }
        // The key light's swatches follow the same rules, compared against keyLightColor.
        for (int i = 0; i < keyLightColorButtons.Count; i++)
        {
            Button button = keyLightColorButtons[i];
            Image buttonImage = button.GetComponent<Image>();
            buttonImage.color = colors[i];
            if (i == keyLightColor)
                button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            else
                button.transform.localScale = new Vector3(1, 1, 1);
            button.interactable = i != keyLightColor;
        }
    }

    public void SetKeyLightColor(int which)
    {
        keyLightColor = which;
        UpdateLightBank();
        UpdateColorButtons();
        PlayerPrefs.SetInt("keyLightColor", keyLightColor);
        PlayerPrefs.Save();
    }

    public void SetFillLightColor(int which)
    {
        fillLightColor = which;
        UpdateLightBank();
        UpdateColorButtons();
        PlayerPrefs.SetInt("fillLightColor", fillLightColor);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Both sliders share this handler. It reads both values, so moving either slider saves both
    /// positions.
    /// </summary>
    public void UpdateLightPosition()
    {
        fillLightPosition = fillLightPositionSlider.value;
        keyLightPosition = keyLightPositionSlider.value;
        UpdateLightBank();
        PlayerPrefs.SetFloat("fillLightPosition", fillLightPosition);
        PlayerPrefs.SetFloat("keyLightPosition", keyLightPosition);
        PlayerPrefs.Save();
    }

    void UpdateLightBank()
    {
        fillLight.color = colors[fillLightColor];
        keyLight.color = colors[keyLightColor];
        // The position is a fraction of a full turn about z: 0.25 gives 90 degrees and 0.5 gives
        // 180 degrees.
        fillLightAnchor.localEulerAngles = new Vector3(0, 0, fillLightPosition * 360);
        keyLightAnchor.localEulerAngles = new Vector3(0, 0, keyLightPosition * 360);
    }
}

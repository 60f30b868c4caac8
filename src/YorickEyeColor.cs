/*
 * Colors the eye renderers by index from a color list and draws a row of swatch buttons, shrinking
 * and disabling the swatch in use. The index is restored from PlayerPrefs under "eyeColor",
 * defaulting to 1, and saved on every change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YorickEyeColor : MonoBehaviour
{

    int eyeColor = 1;

    public List<Button> colorChipButtons;
    public List<Color> colors;
    public List<GameObject> eyes;

    // Use this for initialization
    void Start()
    {
        eyeColor = PlayerPrefs.GetInt("eyeColor", 1);
        UpdateEyeColor();

        UpdateColorButtons();
    }

    public void ChangeEyeColor(int toColor)
    {
        eyeColor = toColor;
        UpdateEyeColor();
        UpdateColorButtons();
        PlayerPrefs.SetInt("eyeColor", toColor);
        PlayerPrefs.Save();
    }

    void UpdateEyeColor()
    {
        for (int i = 0; i < eyes.Count; i++)
        {
            var g = eyes[i];
            UnityEngine.Renderer renderer = g.GetComponent<Renderer>();
            // Renderer.material gives each renderer its own material instance, so the shared
            // material asset is not recolored.
            renderer.material.color = colors[eyeColor];
        }
    }

    void UpdateColorButtons()
    {
        for (int i = 0; i < colorChipButtons.Count; i++)
        {
            Button button = colorChipButtons[i];
            Image buttonImage = button.GetComponent<Image>();
            // Swatch i shows colors[i], so colors needs an entry for every button.
            buttonImage.color = colors[i];
            // The selected swatch is drawn at 80% size and made non-interactable.
            if (i == eyeColor)
                button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            else
                button.transform.localScale = new Vector3(1, 1, 1);
            button.interactable = i != eyeColor;
        }
    }
}

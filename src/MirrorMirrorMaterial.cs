using System.Collections.Generic;
using UnityEngine;

public class MirrorMirrorMaterial : MonoBehaviour
{

    // we can reference the selected material
    int style;

    // all the materials the styles use
    public List<Material> materials;

    // the backing mirror
    public GameObject mirror;

    // skyboxes that match
    public List<Material> skyboxes;

    // Use this for initialization
    void Start()
    {
        style = PlayerPrefs.GetInt("style", 0);
        UpdateStyle();
    }

    // Change the style to the specified value
    public void SelectStyle(int which)
    {
        style = which;
        UpdateStyle();
        PlayerPrefs.SetInt("style", style);
        PlayerPrefs.Save();
    }

    void UpdateStyle()
    {
        // Reading materials returns per-renderer copies. The array must be assigned back for the
        // change to take effect.
        var meshRenderer = mirror.GetComponent<Renderer>();
        Material[] newMaterials = meshRenderer.materials;
        // This assumes the mirror renderer has at least two material slots, with slot 1 being the
        // styled one.
        newMaterials[1] = materials[style];
        meshRenderer.materials = newMaterials;
        // The materials and skyboxes lists are indexed by the same style number, so they must be
        // the same length.
        Material sky = skyboxes[style];
        RenderSettings.skybox = sky;
    }

}

/*
 * Plays one background particle system, stops the rest and keeps toggle i set for particle system
 * i. The chosen index is restored from and saved to PlayerPrefs under "background".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParticleSystemController : MonoBehaviour
{

    public List<ParticleSystem> particleSystems;
    public List<Toggle> toggles;

    int background;

    // Use this for initialization
    void Start()
    {
        background = PlayerPrefs.GetInt("background", 0);
        UpdateParticleSystems();
    }

    public void DidChangeBackground()
    {
        // If several toggles are on, the last one wins; if none is on, the previous choice stays.
        for (int i = 0; i < toggles.Count; i++)
        {
            Toggle t = toggles[i];
            if (t.isOn)
                background = i;
        }
        UpdateParticleSystems();
        PlayerPrefs.SetInt("background", background);
        PlayerPrefs.Save();
    }

    void UpdateParticleSystems()
    {
        for (int i = 0; i < particleSystems.Count; i++)
        {
            Toggle t = toggles[i];
            t.isOn = (background == i);
            var p = particleSystems[i];
            // Null entries are skipped, but their toggles are still set.
            if (p != null)
            {
                if (i == background)
                    p.Play();
                else
                    p.Stop();
            }
        }
    }
}

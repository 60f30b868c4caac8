/*
 * Removes the watermark when registered. Otherwise it shows the watermark and fades a demo label
 * out and in forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Watermark : MonoBehaviour
{

    public GameObject watermarkObject;
    public Text demoText;
    // Use this for initialization
    void Start()
    {
        if (RegistrationDialog.isRegistered)
        {
            Destroy(watermarkObject);
            // Destroying this component as well leaves nothing running once registered.
            Destroy(this);
        }
        else
        {
            watermarkObject.SetActive(true);
            StartCoroutine(FadeIn());
        }
    }

    public IEnumerator FadeIn()
    {
        while(true)
        {
            // Each cycle lasts 15 seconds: a 5-second fade out, 5 seconds hidden, then a 5-second
            // fade in.
            demoText.CrossFadeAlpha(0, 5, false);
            yield return new WaitForSeconds(10);
            demoText.CrossFadeAlpha(1, 5, false);
            yield return new WaitForSeconds(5);
        }
    }
}

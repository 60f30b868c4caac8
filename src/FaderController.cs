/*
 * Fades a full-screen black image in and out when F is pressed, and clears it whenever MoodChanger
 * raises didChangeMood. The showing flag turns Fade and Unfade into no-ops when the image is
 * already in that state.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaderController : MonoBehaviour
{

    public Image fader;
    bool showing = true;

    // Use this for initialization
    void Start()
    {
        MoodChanger.didChangeMood += Unfade;
        fader.color = Color.black;
        // Alpha starts at 0 and showing starts true, so the Unfade call below returns at once and
        // the screen starts clear.
        fader.GetComponent<CanvasRenderer>().SetAlpha(0);
        Unfade();
    }

    private void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed object.
        MoodChanger.didChangeMood -= Unfade;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (showing)
                Fade();
            else
                Unfade();
        }
    }

    public void Fade()
    {
        if (!showing)
            return;
        showing = false;
        fader.CrossFadeAlpha(1, 1, false);
    }
    public void Unfade()
    {
        if (showing)
            return;
        showing = true;
        fader.CrossFadeAlpha(0, 2, false);
    }

}

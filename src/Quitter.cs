/*
 * Closes the application from a button handler; Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class Quitter : MonoBehaviour
{

    public void DidHitQuitButton()
    {
        Application.Quit();
    }
}

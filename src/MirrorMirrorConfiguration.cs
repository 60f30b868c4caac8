/*
 * Switches among six settings panels so that at most one is visible, and shows the mouse cursor
 * only while a panel is open. Escape opens the main panel when nothing is showing and closes
 * everything otherwise. Every public Show method goes through ShowPanel, and the help panel opens
 * first at start.
 */
using UnityEngine;

public class MirrorMirrorConfiguration : MonoBehaviour {

    public GameObject mainPanel;
    public GameObject floatingPanel;
    public GameObject cameraPanel;
    public GameObject lightingPanel;
    public GameObject appearancePanel;
    public GameObject helpPanel;


    /// <summary>
    /// Records whether ShowPanel was last given a panel; Update uses it to decide what Escape does.
    /// </summary>
    bool isShowing;

    // Use this for initialization
    void Start () {
        ShowPanel(helpPanel);
    }
	
	// Update is called once per frame
	void Update () {
        if(!isShowing)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                ShowPanel(mainPanel);
            }
        }
        else
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                ShowPanel(null);
            }
        }
		
	}

    public void HideAllPanels()
    {
        ShowPanel(null);
    }

    public void ShowMainPanel()
    {
        ShowPanel(mainPanel);
    }
    public void ShowFloatingPanel()
    {
        ShowPanel(floatingPanel);
    }
    public void ShowCameraPanel()
    {
        ShowPanel(cameraPanel);
    }
    public void ShowLightingPanel()
    {
        ShowPanel(lightingPanel);
    }
    public void ShowAppearancePanel()
    {
        ShowPanel(appearancePanel);
    }

    public void ShowHelpPanel()
    {
        ShowPanel(helpPanel);
    }

    void ShowPanel(GameObject panel)
    {
        // Null hides all six panels and the cursor. A panel that is not one of the six also hides
        // all six, but the cursor stays visible and isShowing becomes true.
        Cursor.visible = (panel != null);
        mainPanel.SetActive(panel == mainPanel);
        floatingPanel.SetActive(panel == floatingPanel);
        cameraPanel.SetActive(panel == cameraPanel);
        lightingPanel.SetActive(panel == lightingPanel);
        appearancePanel.SetActive(panel == appearancePanel);
        helpPanel.SetActive(panel == helpPanel);
        isShowing = (panel != null);
    }
}

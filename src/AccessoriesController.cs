/*
 * Shows only the parts of the chosen accessory and keeps the choice in PlayerPrefs under
 * "accessory". Start restores the saved index through the selectedAccessory setter, and
 * SelectAccessory takes the same path for UI calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Accessory {
    public string accessoryName;
    public List<GameObject> parts;
}

public class AccessoriesController : MonoBehaviour {

    public List<Accessory> accessories;

    // Use this for initialization
    void Start () {
        selectedAccessory = PlayerPrefs.GetInt("accessory", 0);
        UpdateDisplay();
    }

    private int _selectedAccessory;
    /// <summary>
    /// Each assignment redraws and then writes and saves the index, so every change, including the
    /// one in Start, is stored at once.
    /// </summary>
    public int selectedAccessory {
        get {
            return _selectedAccessory;
        }
        set {
            _selectedAccessory = value;
            UpdateDisplay();
            PlayerPrefs.SetInt("accessory", selectedAccessory);
            PlayerPrefs.Save();
        }
    }

    public void SelectAccessory(int which) {
        selectedAccessory = which;
    }

    void UpdateDisplay() {
        // for each accessory
        for(int i=0; i<accessories.Count; i++) {
            Accessory a = accessories[i];
            // for each part in the accessory
            for(int j=0; j<a.parts.Count; j++) {
                var g = a.parts[j];
                // active only if the current one is the selected one
                g.SetActive(i == selectedAccessory);
            }
        }
    }

}

/*
 * Shows a registration screen for a puppet type, either the registered or the unregistered dialog,
 * depending on the key saved in PlayerPrefs. Each edit of the key field rechecks it and shows
 * either the demo button or the register button. Every button loads the puppet's scene;
 * registering first saves a passing key and sets the static isRegistered flag that Watermark
 * reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RegistrationDialog : MonoBehaviour
{

    public PuppetType puppetType;

    /// <summary>
    /// Static, so it keeps its value across the scene load.
    /// </summary>
    public static bool isRegistered = false;

    public GameObject registeredDialog;
    public Text registeredTitleLabel;

    public Text serialNumberPlaceholder;
    public Button demoButton;
    public Button registerButton;
    public InputField registrationField;

    public GameObject unregisteredDialog;
    public Text unregisteredTitleLabel;

    // Use this for initialization
    void Start()
    {
        registeredTitleLabel.text = puppetType.displayName;
        unregisteredTitleLabel.text = puppetType.displayName;

        serialNumberPlaceholder.text = puppetType.placeholderSerialKey;
        // Must run before the dialogs are toggled, because it sets isRegistered.
        CheckRegistration();
        registeredDialog.SetActive(isRegistered);
        unregisteredDialog.SetActive(!isRegistered);
        RedrawState();
    }

    public void OnRegistrationFieldChanged()
    {
        RedrawState();
    }

    public void RedrawState()
    {
        // Exactly one of the two buttons is visible at any time.
        var keyWorks = puppetType.CheckKey(registrationField.text);
        demoButton.gameObject.SetActive(!keyWorks);
        registerButton.gameObject.SetActive(keyWorks);
    }

    public void DidClickRegister()
    {
        // A key that fails leaves the user on the dialog, with no scene loaded.
        if (TryRegister(registrationField.text))
        {
            SceneManager.LoadScene(puppetType.displaySceneName);
        }
    }

    public void DidClickDemo()
    {
        SceneManager.LoadScene(puppetType.displaySceneName);
    }

    public void DidClickContinue()
    {
        SceneManager.LoadScene(puppetType.displaySceneName);
    }

    public bool CheckRegistration()
    {
        // Reset first, so a registered state does not persist when the saved key no longer passes.
        isRegistered = false;
        string theKey = PlayerPrefs.GetString("registrationKey", string.Empty);
        if(puppetType.CheckKey(theKey))
        {
            isRegistered = true;
            return true;
        }
        return false;
    }

    public bool TryRegister(string theKey)
    {
        if(puppetType.CheckKey(theKey))
        {
            PlayerPrefs.SetString("registrationKey", theKey);
            isRegistered = true;
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }
}

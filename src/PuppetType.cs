/*
 * Holds a puppet's display name, sample key and scene name; the base key check rejects every key.
 */
using UnityEngine;

public class PuppetType : MonoBehaviour
{
    public string displayName;
    public string placeholderSerialKey;
    public string displaySceneName;

    public virtual bool CheckKey(string key)
    {
        return false;
    }
}

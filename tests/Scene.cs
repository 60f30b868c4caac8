using System;
using System.IO;
using UnityEngine;

/// <summary>Starts a puppet in the player, with its own settings file, and looks into its scene.</summary>
static class Scene
{
    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    }

    /// <summary>The puppet's display scene, opened from the launcher in demo mode.</summary>
    public static Player Demo(string puppet, string prefs = null)
    {
        var player = new Player(puppet, prefs ?? NewPrefs());
        player.Do("click DidClickDemo");
        return player;
    }

    public static GameObject Object(string name)
    {
        return Engine.Find(name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Engine.Find(name).GetComponent<T>();
    }

    public static Vector3 Angles(string name)
    {
        return Engine.Find(name).transform.localEulerAngles;
    }
}

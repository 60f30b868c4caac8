/*
 * Poses a set of bones from moods, each holding a target position, rotation and scale per bone in
 * bone order. Pressing any key listed for a mood makes that mood current and raises the static
 * didChangeMood event. Every frame, the bones then move 20% of the remaining way toward the
 * current pose.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Mood
{
    public string moodName;
    public List<KeyCode> keyCodesToTrigger;
    public List<Vector3> positionsOfBones;
    public List<Quaternion> rotationsOfBones;
    public List<Vector3> scalesOfBones;
}

public class MoodChanger : MonoBehaviour
{

    public delegate void OnMoodChangeDelegate();
    /// <summary>
    /// Static, so subscribers such as FaderController hear changes from any instance. It is null
    /// while nobody is subscribed, hence the check before invoking it.
    /// </summary>
    public static OnMoodChangeDelegate didChangeMood;

    public List<Mood> moods;
    public List<Transform> bones;

    int currentMood;

    // Use this for initialization
    void Start()
    {
        // Mood 0 is applied fully at start, so the puppet begins in the first mood's pose.
        AdoptMood(0, 1);
    }

    /// <summary>
    /// amount is the interpolation fraction: 1 jumps straight to the pose, and smaller values move
    /// only part of the way from the current transform.
    /// </summary>
    void AdoptMood(int moodIndex, float amount)
    {
        Mood m = moods[moodIndex];
        if (m.positionsOfBones.Count != bones.Count)
        {
            Debug.Log("ERROR: MoodChanger has a different number of bones than the mood has positions.");
            return;
        }
        if (m.rotationsOfBones.Count != bones.Count)
        {
            Debug.Log("ERROR: MoodChanger has a different number of bones than the mood has rotations.");
            Destroy(this);
            return;
        }
        if (m.scalesOfBones.Count != bones.Count)
        {
            Debug.Log("ERROR: MoodChanger has a different number of bones than the mood has scales.");
            Destroy(this);
            return;
        }
        for (int i = 0; i < bones.Count; i++)
        {
            Transform t = bones[i];
            // Empty bone slots are skipped but still use up their index in the mood lists.
            if (t == null) continue;
            t.localPosition = Vector3.Lerp(t.localPosition, m.positionsOfBones[i], amount);
            t.localRotation = Quaternion.Slerp(t.localRotation, m.rotationsOfBones[i], amount);
            t.localScale = Vector3.Lerp(t.localScale, m.scalesOfBones[i], amount);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // For each mood
        for (int i = 0; i < moods.Count; i++)
        {
            var m = moods[i];
            // For each keycode
            for (int j = 0; j < m.keyCodesToTrigger.Count; j++)
            {
                KeyCode moodKey = m.keyCodesToTrigger[j];

                // Check if keydown
                if (Input.GetKeyDown(moodKey))
                {
                    // If keys for several moods go down in the same frame, the highest-index mood
                    // wins, and the event fires once for each matching key.
                    currentMood = i;
                    if (didChangeMood != null)
                        didChangeMood();
                }
            }
        }

        // Moving 20% per frame leaves 0.8^10, about 11% of the gap, after 10 frames. The speed
        // therefore depends on frame rate, not on elapsed time.
        AdoptMood(currentMood, 0.2f);
    }
}

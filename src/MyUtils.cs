using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Extension helpers for picking a random element, finding audio sources by clip or play state,
/// blending image colors, and saving booleans as integers in PlayerPrefs.
/// </summary>
public static class MyUtils
{ 

    public static T RandomElement<T>(this System.Collections.Generic.ICollection<T> list)
    {
        if (list.Count < 1) return default(T);
        // Unity's integer Random.Range excludes its maximum, so the index runs from 0 to Count-1;
        // an empty collection gives default(T).
        return list.ElementAt(Random.Range(0, list.Count));
    }

    public static AudioSource GetElementAtName(this System.Collections.Generic.ICollection<AudioSource> list, string name)
    {
        // Matches by clip name and skips sources without a clip; the result is null when nothing
        // matches.
        return list.Count < 1 ? null : list.FirstOrDefault(s => s.clip != null && s.clip.name == name);
    }

    public static AudioSource GetEmptySrc(this System.Collections.Generic.ICollection<AudioSource> list)
    {
        return list.Count < 1 ? null : list.FirstOrDefault(s => s.clip == null);
    }

    public static AudioSource GetNotPlaying(this System.Collections.Generic.ICollection<AudioSource> list)
    {
        return list.Count < 1 ? null : list.FirstOrDefault(s => !s.isPlaying);
    }

    public static void ToGray(this Image img, float time)
    {
        Color actColor = img.color;
        // At time 0 the result is gray and at 1 the color is unchanged, e.g. 0.25 moves 75% toward
        // gray; ToWhite and ToColor work the same way.
        img.color = Color.Lerp(Color.gray, actColor, time);
    }

    public static void ToWhite(this Image img, float time)
    {
        Color actColor = img.color;
        img.color = Color.Lerp(Color.white, actColor, time);
    }

    public static void ToColor(this Image img, Color color, float time)
    {
        Color actColor = img.color;
        img.color = Color.Lerp(color, actColor, time);
    }

    public static void SaveBool(string name, bool value)
    {
        // Stored as 1 or 0; LoadBool treats only 1 as true.
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool LoadBool(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            // A missing key is written as false, so later calls find it stored.
            SaveBool(name, false);
            return false;
        }
        return PlayerPrefs.GetInt(name) == 1;
    }
}

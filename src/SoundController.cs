/*
 * Persistent singleton that creates one AudioSource per non-null clip and plays or stops it by
 * name through MyUtils.GetElementAtName. Names that match nothing are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    public List<AudioSource> src;
    public List<AudioClip> clip;

    /// <summary>
    /// Instance is assigned in Start, so a Play call from code that runs before this Start finds it
    /// null.
    /// </summary>
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void init()
    {
        foreach (var cli in clip.Where(cli => cli != null))
        {
            // New sources are appended after any already listed in src, each on this same
            // GameObject.
            var tmpSrc = gameObject.AddComponent<AudioSource>();
            tmpSrc.clip = cli;
            src.Add(tmpSrc);
        }
    }

    public void StopAllSrc()
    {
        foreach (var s in src.Where(s => s.isPlaying)) s.Stop();
    }

    public void Play(string name, bool isloop = false)
    {
        var s = MyUtils.GetElementAtName(src, name);
        if (s == null) return;
        s.loop = isloop;
        s.Play();
    }

    public void Stop(string name)
    {
        var s = MyUtils.GetElementAtName(src, name);
        if (s == null) return;
        s.Stop();
    }
}

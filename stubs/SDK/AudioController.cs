// Stand-in for the audio toolkit's AudioController: no sound is played; it keeps the music now playing
// and the category volumes.
using System.Collections.Generic;

public class AudioCategory
{
    public float Volume = 1;
}

public static class AudioController
{
    static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();

    public static string Music { get; private set; }

    public static void Play(string audioID) { }

    public static void PlayMusic(string audioID) { Music = audioID; }

    public static void StopMusic() { Music = null; }

    public static void StopMusic(float fadeOut) { Music = null; }

    public static AudioCategory GetCategory(string name)
    {
        if (!categories.TryGetValue(name, out var category)) categories[name] = category = new AudioCategory();
        return category;
    }
}

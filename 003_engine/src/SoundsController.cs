using UnityEngine;

public enum AudioEvent
{
    CUBE_THROVING,
    CUBES_FLY,
    PIKE_BITE,
    PIKE_DESTROY,
    POKEMON_HIT,
    POKEMON_MISS,
    POKEMON_RESULT_WINDOW
}

/// <summary>
/// Plays the game's sound effects, one clip an event (Resources "Sounds/<event>"), while the user
/// has sound on.
/// </summary>
public static class SoundsController
{
    private const string SoundsPath = "Sounds/";

    public static void Play(AudioEvent audioEvent)
    {
        var user = UserController.Get.CurrentUser;
        if (user == null || user.settings == null || !user.settings.soundOn)
            return;

        var clip = Resources.Load<AudioClip>(SoundsPath + audioEvent);
        if (clip == null)
            return;
        AudioSource.PlayClipAtPoint(clip, Vector3.zero);
    }
}

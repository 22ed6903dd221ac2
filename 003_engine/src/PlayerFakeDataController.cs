using System.Text;
using engine.unity;
using UnityEngine;

/// <summary>
/// Made-up rivals for the map's portal encounters: a nick and cups near the player's own.
/// </summary>
public class PlayerFakeDataController : MonoSingleton<PlayerFakeDataController>
{
    private const string Consonants = "bcdfghklmnprstvz";
    private const string Vowels = "aeiou";

    /// <summary>
    /// Cups spread this far around the player's.
    /// </summary>
    public const int CupsSpread = 50;

    public int GetRandomCups()
    {
        return Mathf.Max(0, UserController.Get.CurrentUser.user.cups + Random.Range(-CupsSpread, CupsSpread + 1));
    }

    /// <summary>
    /// Syllables (a consonant and a vowel) up to the given length, the first letter a capital.
    /// </summary>
    public string GetRandomNickName(int len)
    {
        var nick = new StringBuilder();
        while (nick.Length < len)
        {
            nick.Append(Consonants[Random.Range(0, Consonants.Length)]);
            if (nick.Length < len)
                nick.Append(Vowels[Random.Range(0, Vowels.Length)]);
        }
        nick[0] = char.ToUpperInvariant(nick[0]);
        return nick.ToString();
    }
}

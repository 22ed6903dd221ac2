using UnityEngine;

/// <summary>
/// The figure left behind at the player's body while the astral double is active
/// (PlayerContentController shows and hides it).
/// </summary>
public class PlayerAtsralDoubleContentController : MonoBehaviour
{
}

/*
 * Carries mini game data and a map point into UIGoldBar.OnShow.
 */
using UnityEngine;

public class UIGoldBarParameters
{
	public MiniGameData miniGame;
	public MapGamePoint mgp;
}

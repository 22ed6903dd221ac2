/*
 * Holds references to a group of GoldCube components as one public array.
 */
using UnityEngine;

public class GoldCubes : MonoBehaviour
{
	public GoldCube[] cubes;
}

/*
 * Serializable record for one hint: ID, display duration, sprite path and a completion flag that
 * GameController clears on load.
 */
using UnityEngine;

[System.Serializable]
public class HintData  {
	public int id;
	public float duration;
	public string path;
	public bool complete;
}

/*
 * Carries one chapter number, set per object in the Inspector.
 */
using UnityEngine;

public class UI_Chapter : MonoBehaviour
{
	public int chapter;
}

/*
 * Marks a collider with an integer id for pressure touch handling.
 */
using UnityEngine;

public class PressureTouchTrigger : MonoBehaviour
{
    public int id;
}

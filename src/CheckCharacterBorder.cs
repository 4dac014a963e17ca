/*
 * Trigger volume that marks a Character as near the left or right border while its collider
 * overlaps, setting the matching flag on enter and clearing it on exit. Objects without a
 * Character are ignored.
 */
using UnityEngine;

public class CheckCharacterBorder : MonoBehaviour {

    public enum BorderType
    {
        Left,
        Right
    }
    public BorderType type;

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// type picks the flag to set; the other border's flag is left untouched, so volumes of both
    /// types can be set at once.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        var character = other.GetComponent<Character>();
        if (character)
        {
            if (type == BorderType.Left)
            {
                character.nearLeftBorder = true;
            }
            else if (type == BorderType.Right)
            {
                character.nearRightBorder = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        var character = other.GetComponent<Character>();
        if (character)
        {
            if (type == BorderType.Left)
            {
                character.nearLeftBorder = false;
            }
            else if (type == BorderType.Right)
            {
                character.nearRightBorder = false;
            }
        }
    }
}

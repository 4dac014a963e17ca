/*
 * Marks a zone where characters 1 and 2 may jump and registers itself with SceneController by ID
 * on Awake. chaDic records, per character global ID, whether that character's "Collider" is
 * inside. Entry is recorded only when ABICanJump or DDCanJump allows that character, exit always
 * clears the entry, and disabling resets both.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpFieldTest : MonoBehaviour
{
	public int ID;

	public string desc;

	public bool ABICanJump;

	public bool DDCanJump;

	public string spriteName;

	public bool flip;

	public UI_Interactive.Button button;

	public bool ignoreZ;

	public Transform interactivePoint;

	public bool judgeFlip;

	public bool finalFlip;

	public Dictionary<int, bool> chaDic = new Dictionary<int, bool>();

	private void Awake()
	{
		chaDic.Add(1, false);
		chaDic.Add(2, false);
		SceneController.Get().AddJumpFieldByID(ID, this);
	}

	private void OnDisable()
	{
		chaDic[1] = false;
		chaDic[2] = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		Character character = other.GetComponentInParent<Character>();
		if (character != null && other.name == "Collider" && ((ABICanJump && character.ani.globalID == 1) || (DDCanJump && character.ani.globalID == 2)))
		{
			chaDic[character.ani.globalID] = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		Character character = other.GetComponentInParent<Character>();
		if (character != null && other.name == "Collider")
		{
			chaDic[character.ani.globalID] = false;
		}
	}
}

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
		Character componentInParent = other.GetComponentInParent<Character>();
		if (componentInParent != null && other.name == "Collider" && ((ABICanJump && componentInParent.ani.globalID == 1) || (DDCanJump && componentInParent.ani.globalID == 2)))
		{
			chaDic[componentInParent.ani.globalID] = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		Character componentInParent = other.GetComponentInParent<Character>();
		if (componentInParent != null && other.name == "Collider")
		{
			chaDic[componentInParent.ani.globalID] = false;
		}
	}
}

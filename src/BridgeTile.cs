/*
 * Each frame, a tile with a nonzero index stores DD's gravity in ddGravity while DD stands on it,
 * and 0 otherwise. BuildBridge gives the tile an index from DD's facing and the tile under DD,
 * then moves it to a fixed point. Picked sets the index back to 0.
 */
using UnityEngine;

public class BridgeTile : MonoBehaviour
{
	public int index;

	public float ddGravity;

	public Transform intro;

	private void Update()
	{
		ddGravity = 0f;
		if (index == 0)
		{
			return;
		}
		Character dd = SceneController.Get().GetCharacterByID(2);
		if (!dd || !dd.isGrounded)
		{
			return;
		}
		CharacterController controller = dd.controller;
		// For example, with the pivot at y 0, center.y 1 and radius 0.5, the ray starts at y 0.5
		// and, with length 0.55, reaches y -0.05.
		Vector3 start = controller.bounds.center + new Vector3(0f, controller.radius - controller.center.y, 0f);
		RaycastHit[] hits = Physics.RaycastAll(start, Vector3.down, controller.radius + 0.05f);
		for (int i = 0; i < hits.Length; i++)
		{
			if (!hits[i].collider.isTrigger && hits[i].transform.IsChildOf(transform))
			{
				ddGravity = dd.gravity;
				return;
			}
		}
	}

	public void Picked()
	{
		index = 0;
		ddGravity = 0f;
	}

	public void BuildBridge()
	{
		DD_Character07 dd = SceneController.Get().GetCharacterByID(2) as DD_Character07;
		int step = dd.ani.skeleton.flipX ? -1 : 1;
		if (!dd.IsOnBridge())
		{
			// Off the bridge, facing right (flipX false) gives 1 and facing left gives 5. On it,
			// the first tile from 1 to 5 that DD stands on, plus the step, is used; for example,
			// tile 3 facing left gives 2.
			index = (step > 0) ? 1 : 5;
		}
		else
		{
			for (int i = 1; i <= 5; i++)
			{
				BridgeTile tile = dd.GetBridgeTileByIndex(i);
				if (tile != null && tile != this && tile.ddGravity > 0f)
				{
					index = i + step;
					break;
				}
			}
		}
		transform.position = GameObject.Find("Scene/Puzzles/Puzzle-2/Points/BridgePoints/Point").transform.position;
		transform.rotation = Quaternion.identity;
	}
}

/*
 * Fills the sibling UILabel with text textID on every enable, not only once.
 */
using UnityEngine;

public class LocalizationText : MonoBehaviour
{
	public int textID;

	private void OnEnable()
	{
		GetComponent<UILabel>().text = GameController.Get().GetContentByID(textID);
	}
}

/*
 * When a collider named "Collider" under an ABI_Character03 enters, copies yNum into that
 * character's cameraYnum. While the stored SavePoint is below 5, it also toggles interactive field
 * 208.
 */
using UnityEngine;

public class ABICameraYPosition : MonoBehaviour {

	public float yNum;

	private void OnTriggerEnter(Collider other) {
		ABI_Character03 cha = other.transform.GetComponentInParent<ABI_Character03>();
		if(cha != null && other.name == "Collider") {
			cha.cameraYnum = yNum;
			if(PlayerPrefs.HasKey("SavePoint") && PlayerPrefs.GetInt("SavePoint") < 5){
				// The float compare is exact, so field 208 is enabled only when yNum was set to
				// exactly 16.12f.
				if(cha.cameraYnum != 16.12f){
					SceneController.Get().SetInteractiveFieldByID(208, false);
				} else {
					SceneController.Get().SetInteractiveFieldByID(208, true);
				}
			}
		}
	}
}

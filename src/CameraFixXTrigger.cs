/*
 * When the SkeletonAnimation whose globalID equals objectID enters, sets up a scripted sequence.
 * It pins the camera's X, parents character 1 under the elevator's Obstacles, and stops character
 * 2 from following. It also locks character switching, starts "DD_explosion", switches scene
 * triggers and colliders, spawns an effect for the timer and plays a sound.
 */
using UnityEngine;

public class CameraFixXTrigger : MonoBehaviour {

	public int objectID;
	public float Xpos;
	public float offsetY;

	void OnTriggerEnter(Collider other) {
		SkeletonAnimation enemy	=	other.GetComponentInParent<SkeletonAnimation>();
		if (enemy != null && other.name == "Collider") {
			if (enemy.globalID == objectID) {

				CameraController cc					=	Camera.main.GetComponent<CameraController>();
				// Camera keeps following Y with offsetY but holds X at Xpos.
				cc.followY							=	true;
				cc.offsetY							=	offsetY;
				cc.fixX								=	true;
				cc.fixXnum							=	Xpos;
				ABI_Character03 _ABI				=	SceneController.Get().GetCharacterByID(1) as ABI_Character03;
				_ABI.needChangeCameraY				=	false;
                _ABI.canFollow						=	false;
				// As a child of Obstacles, the character moves with the elevator's transform.
				_ABI.transform.SetParent(ElevatorController.Instance.transform.Find("Obstacles"));

				DD_Character03 _DD					=	SceneController.Get().GetCharacterByID(2) as DD_Character03;
				_DD.canFollow						=	false;
				_DD.follow.SetTarget(null);
				_DD.enableTinyObject				=	true;
				SceneController.Get().canChangeCharacter	=	false;

				_DD.aniStateListener.ChangeToState("DD_explosion", 0, false);

				GameObject.Find("Scene_03/Triggers/CameraTrigger").SetActive(false);
				SceneController.Get().SetTriggerByID(13, false);
				GameObject.Find("Scene_03/Obstacles/lab02/LifterObstacle").GetComponent<BoxCollider>().enabled	=	true;

				int eid					=	EffectMgr.Get().AddEffect(30004, Vector3.zero);
				// The spawned effect's ID is handed to the timer as resetEffectID; the effect
				// number itself is passed through unchanged.
				GameObject.Find("UI Root/UI/Timer").GetComponent<TimerController>().resetEffectID	=	eid;

				AudioController.Play("firstboom", new Vector3(128, 13.51f, 0f));
			}
		}
	}
}

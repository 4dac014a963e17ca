/*
 * When the current character enters this trigger, moves the left and/or right border and its
 * obstacle to preset world positions, and can switch itself off afterwards.
 */
using UnityEngine;

public class CameraBorderController : MonoBehaviour {
    public Transform leftBorder;
    public Transform leftObstacle;
    public Transform rightBorder;
    public Transform rightObstacle;

    public bool triggerOnce;
    public bool changeLeftBorder;
    public Vector3 leftBorderPos;
    public Vector3 leftObstaclePos;
    public bool changeRightBorder;
    public Vector3 rightBorderPos;
    public Vector3 rightObstaclePos;

    void OnTriggerEnter(Collider other)
    {
        // With no current character set, the trigger does nothing.
        if (SceneController.Get().curCharacter)
        {
            // Only a child named "Collider" under the active Character counts, so other colliders
            // and other characters are ignored.
            if (other.name == "Collider"
                && SceneController.Get().curCharacter == other.GetComponentInParent<Character>())
            {
                if (changeLeftBorder)
                {
                    leftBorder.position = leftBorderPos;
                    leftObstacle.position = leftObstaclePos;
                }

                if (changeRightBorder)
                {
                    rightBorder.position = rightBorderPos;
                    rightObstacle.position = rightObstaclePos;
                }

                if (triggerOnce)
                {
                    // Deactivating the object stops later triggers, so the borders move just once.
                    gameObject.SetActive(false);
                }
            }
        }
    }
}

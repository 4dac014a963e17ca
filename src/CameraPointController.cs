/*
 * Slides this object along x in step with the current character, mapping the character range onto
 * the point range linearly.
 */
using UnityEngine;

public class CameraPointController : MonoBehaviour
{

    public float pointLeftBorder;
    public float pointRightBorder;

    public float characterLeftBorder;
    public float characterRightBorder;

    private float m_CharacterPointPercent;

    // Use this for initialization
    void Awake()
    {
        // Scale factor; for character borders 0 and 10 and point borders 0 and 5, it is 0.5.
        m_CharacterPointPercent = (pointRightBorder - pointLeftBorder) / (characterRightBorder - characterLeftBorder);
    }

    public void Update()
    {
        if (SceneController.Get().curCharacter)
        {
            // With that scale, a character at x 4 puts the point at 2; outside the borders the
            // mapping extrapolates rather than clamps.
            var pointX = (SceneController.Get().curCharacter.transform.position.x - characterLeftBorder) * m_CharacterPointPercent + pointLeftBorder;
            transform.position = new Vector3(pointX, transform.position.y, transform.position.z);
        }
    }
}

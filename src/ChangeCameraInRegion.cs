/*
 * While the current character is strictly between leftTf and rightTf in x, eases the main camera's
 * y and z toward a point interpolated from cameraLeft to cameraRight by the character's x. The
 * camera's x is left as the follow logic set it.
 */
using UnityEngine;

public class ChangeCameraInRegion : MonoBehaviour
{

    public Transform leftTf;
    public Transform rightTf;
    public Vector3 cameraLeft;
    public Vector3 cameraRight;

    Character m_Cha;
    CameraController m_CameraController;

    Vector3 m_Position;
    Vector3 m_CameraStep;
    void Start()
    {
        m_CameraController = Camera.main.GetComponent<CameraController>();

        m_CameraStep = (cameraRight - cameraLeft) / (rightTf.position.x - leftTf.position.x);
    }



    void Update()
    {

    }

    void LateUpdate()
    {
        // Recomputed every frame so moved markers or edited values take effect; x is zeroed here
        // and also overwritten below.
        m_CameraStep = (cameraRight - cameraLeft) / (rightTf.position.x - leftTf.position.x);
        m_CameraStep.x = 0;
        // Re-reads the character when none is cached or the scene's current one has changed.
        if (!m_Cha || m_Cha != SceneController.Get().curCharacter)
        {
            m_Cha = SceneController.Get().curCharacter;
        }

        if (!m_Cha)
        {
            return;
        }

        if (!m_CameraController)
        {
            return;
        }

        m_Position = m_Cha.transform.position;
        if (m_Position.x > leftTf.position.x)
        {
            if (m_Position.x < rightTf.position.x)
            {
                // For markers at x 0 and 10, with cameraLeft (0, 2, -10) and cameraRight (0, 4,
                // -12), the step is (0, 0.2, -0.2), and a character at x 5 aims at (0, 3, -11).
                var changesValue = (m_Position.x - leftTf.position.x) * m_CameraStep;
                // Moves 20% of the remaining gap each frame, so the easing speed depends on the
                // frame rate.
                var newPos = Vector3.Lerp(Camera.main.transform.position, cameraLeft + changesValue, 0.2f);
                newPos.x = m_CameraController.transform.position.x;
                m_CameraController.transform.position = newPos;
            }
        }

    }
}

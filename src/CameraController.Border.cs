using UnityEngine;

public partial class CameraController
{
    // keeps the visible width at the background inside the left and right borders
    void CheckBorder(ref Vector3 newPos)
    {
        if (leftBorder != null && newPos.x < leftBorder.position.x + m_OffsetToBackground)
        {
            newPos.x = leftBorder.position.x + m_OffsetToBackground;
        }
        if (rightBorder != null && newPos.x > rightBorder.position.x - m_OffsetToBackground)
        {
            newPos.x = rightBorder.position.x - m_OffsetToBackground;
        }
    }
}

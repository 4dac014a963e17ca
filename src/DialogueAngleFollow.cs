/*
 * Keeps the bubble's angle at the same relative spot as its border resizes: x 50 on a 200-wide
 * border becomes 75 at 300 wide.
 */
using UnityEngine;

public class DialogueAngleFollow : MonoBehaviour
{
    public UISprite border;
    public Transform angle;

    private Vector3 anchorV;
    private Vector2 borderV;

    private void Awake()
    {
        anchorV = angle.localPosition;
        borderV = border.localSize;
    }

    public void Update()
    {
        float x = border.localSize.x * anchorV.x / borderV.x;
        float y = border.localSize.y * anchorV.y / borderV.y;
        angle.transform.localPosition = new Vector3(x, y);
    }
}

/*
 * Shows the text for textID and makes the background 80 wider than the label bounds; 200-wide text
 * gives 280.
 */
using UnityEngine;

public class UI_IntroController : MonoBehaviour
{
    public int textID;
    public UILabel text;
    public UISprite background;

    public void Init()
    {
        text.text = GameController.Get().GetContentByID(textID);
        Vector3 size = text.CalculateBounds().size;
        background.width = (int)size.x + 80;
    }
}

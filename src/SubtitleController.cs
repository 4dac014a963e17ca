/*
 * Shows one dialogue line and, after a delay scaled to its length, clears it if it is still the
 * current line. It then reports completion to DialogueMgr.
 */
using UnityEngine;
using System.Collections;

public class SubtitleController : MonoBehaviour
{
    public int genID;
    public UILabel contentLbl;
    public int objectID;

    public void SetContent(int objectID, int dialogueID)
    {
        this.objectID = objectID;
        string content = GameController.Get().GetContentByID(dialogueID) ?? string.Empty;
        contentLbl.text = content;
        gameObject.SetActive(true);
        // The delay is 0.08 s per character for Chinese and 0.03 s otherwise, plus 0.75 s. For
        // example, 20 Chinese characters wait 2.35 s.
        StartCoroutine(Complete(genID, content.Length * (SceneController.Get().language == (int)SceneController.LanguageType.Chinese ? 0.08f : 0.03f) + 0.75f));
    }

    IEnumerator Complete(int id, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // If genID has changed since the coroutine started, the newer text stays on screen, but
        // completion is still reported for the old id.
        if (id == genID)
        {
            contentLbl.text = string.Empty;
        }
        DialogueMgr.Get().SetDialogueComleteByGenID(id, true);
    }
}

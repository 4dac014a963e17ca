/*
 * Sets SceneController's canChangeCharacter to false while any collected sub-trigger reports
 * enter, and to true otherwise, including when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
public class CantChangeCharacter : MonoBehaviour
{
    public List<CantChangeCharacterSubTrigger> triggerList = new List<CantChangeCharacterSubTrigger>();

    public void canChangeCharater()
    {
        var canChange = false;
        // Sub-triggers add themselves to this list in their Start.
        for (int i = 0; i < triggerList.Count; i++)
        {
            if (triggerList[i].enter)
            {
                canChange = true;
            }
        }
        SceneController.Get().canChangeCharacter = !canChange;
    }
}

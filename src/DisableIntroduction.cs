/*
 * Fades out a list of introduction sprites on the first click by playing each one's TweenAlpha
 * forward, with m_Click blocking repeats; DisableIntro deactivates all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisableIntroduction : MonoBehaviour
{
    public List<UISprite> introList;

    private bool m_Click;

    private void OnClick()
    {
        if (!m_Click)
        {
            for (int i = 0, j = introList.Count; i < j; i++)
            {
                introList[i].GetComponent<TweenAlpha>().PlayForward();
            }

            m_Click = true;
        }
    }

    public void DisableIntro()
    {
        for (int i = 0, j = introList.Count; i < j; i++)
        {
            introList[i].gameObject.SetActive(false);
        }
    }
}

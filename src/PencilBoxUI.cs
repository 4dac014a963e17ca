/*
 * Records the name of the last clicked child as the chosen pencil. Awake gives every direct child
 * the click handler, and enabling the box clears the choice.
 */
using UnityEngine;

public class PencilBoxUI : MonoBehaviour
{
    private string m_Pencil;

    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            UIEventListener.Get(transform.GetChild(i).gameObject).onClick = OnPencilClick;
        }
    }

    void OnEnable()
    {
        m_Pencil = string.Empty;
    }

    void OnPencilClick(GameObject go)
    {
        m_Pencil = go.name;
    }

    // the colour picked since the box was opened, empty before
    public string GetPencil()
    {
        return m_Pencil;
    }
}

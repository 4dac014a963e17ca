/*
 * Lets the player choose with the Jamie and Human buttons. The choice goes to
 * SceneController.selectHuman and is mirrored in state, which returns to Born each time the object
 * is enabled.
 */
using UnityEngine;

public class JamieSelect : MonoBehaviour
{
    public enum State
    {
        Born,
        Jamie,
        Human
    }

    public State state;

    void Awake()
    {
        // These lookups need children named exactly Jamie and Human; both click handlers lead into
        // Select.
        UIEventListener.Get(transform.Find("Jamie").gameObject).onClick = OnSelectJamie;
        UIEventListener.Get(transform.Find("Human").gameObject).onClick = OnSelectHuman;
    }

    void OnEnable()
    {
        state = State.Born;
    }

    void OnSelectJamie(GameObject go)
    {
        Select(false);
    }

    void OnSelectHuman(GameObject go)
    {
        Select(true);
    }

    void Select(bool human)
    {
        SceneController.Get().selectHuman = human;
        state = human ? State.Human : State.Jamie;
    }
}

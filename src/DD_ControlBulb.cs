/*
 * Shows or hides the bulb DD carries when DD's "Collider" child enters this trigger. Triggers with
 * controlBulb set show it; the others hide it only once openWindow is set.
 */
using UnityEngine;

public class DD_ControlBulb : MonoBehaviour
{
    public bool controlBulb;

    private void OnTriggerEnter(Collider other)
    {
        DD_Character02 dd = other.GetComponentInParent<DD_Character02>();
        if (dd != null && other.name == "Collider")
        {
            Transform bulb = dd.transform.Find("Bulb(Clone)");
            if (bulb)
            {
                if (controlBulb)
                {
                    dd.needCloseBulb = false;
                    bulb.gameObject.SetActive(true);
                }
                else
                {
                    // Hiding the bulb sets needCloseBulb, which returns DD to its plain idle and
                    // walk animations.
                    if (dd.openWindow)
                    {
                        dd.needCloseBulb = true;
                        bulb.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}

using UnityEngine;

// the bonfire of chapter 09
public class BonFire : MonoBehaviour
{
    // times the fire was stoked
    public int stokeCount;

    public void Stoke()
    {
        stokeCount++;
    }
}

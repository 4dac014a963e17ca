using UnityEngine;

public class BonFire : MonoBehaviour
{
    // times the fire was stoked
    public int stokeCount;

    public void Stoke()
    {
        stokeCount++;
    }
}

/*
 * Holds one public on/off flag; Start and Update do nothing.
 */
using UnityEngine;

public class ElectricButtonState : MonoBehaviour
{
    public bool state;

    void Start()
    {
    }

    void Update()
    {
    }
}

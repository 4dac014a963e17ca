/*
 * Plays the walllamp sound on this object's transform whenever LampSound is called.
 */
using UnityEngine;

public class Scene00SoundEventListener : MonoBehaviour
{
    public void LampSound()
    {
        AudioController.Play("walllamp", transform);
    }
}

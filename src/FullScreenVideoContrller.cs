/*
 * Subscribes to the VideoPlayer's loopPointReached in Start and unsubscribes on destroy. Reaching
 * the end sets end, which nothing here clears.
 */
using UnityEngine;
using UnityEngine.Video;

public class FullScreenVideoContrller : MonoBehaviour
{
    public VideoPlayer mediaSource;
    public AudioSource audioSource;
    public bool end;
    public GameObject video;

    void Start()
    {
        mediaSource.loopPointReached += EndPlay;
    }

    private void OnDestroy()
    {
         mediaSource.loopPointReached -= EndPlay;
    }

    public void EndPlay(VideoPlayer midia)
    {
        end = true;
    }
}

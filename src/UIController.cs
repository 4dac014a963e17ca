/*
 * Exposes the scene's UI controllers through a static Instance set in Awake. OnDestroy clears it
 * only if it still points at this object, so a newer instance is kept.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static class EHintType
    {
        public const int GetPhone = 3;
    }

    public static UIController Instance;

    public UI_ChangeCharacter changeCha;
    public UI_ThrowController throwCtrl;
    public UI_SettingController settingControl;
    public GameObject retry;
    public bool maskStart;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void ShowRetry(bool show)
    {
        retry.SetActive(show);
    }
}

/*
 * Switches scene 2 shop lighting and props. Three methods each start a follow-up clip on the same
 * Animation component. One changes the second-floor lights and makes character 2 put away a held
 * bulb, and one shows the movie object.
 */
using UnityEngine;

public class Scene02AnimationListener : MonoBehaviour
{
    //改变店里面的灯光,停电
    public void EndShop1FLight1()
    {
        GetComponent<Animation>().Play("shop1F_Light1_1");
    }

    //亮灯光
    public void EndShop1FLight2()
    {
        GetComponent<Animation>().Play("shop1F_Light2_1");
    }

    //电梯上面的灯坏了
    public void EndShop1FLight3()
    {
        GetComponent<Animation>().Play("shop1F_Light3_1");
    }

    public void ChangeShop2fLight()
    {
        // These lights are looked up by full path at call time, and GameObject.Find returns null
        // if the path matches no active object.
        GameObject.Find("Scene_02/Light/shop2F_light/Light2").GetComponent<Light>().intensity = 0.6f;
        GameObject.Find("Scene_02/Light/shop2F_light/Light3").GetComponent<Light>().enabled = true;
        SceneController.Get().PlayAnimation(21, "ABI_encounteranotherabi_charging0", false, true, 1.0f, 0);
        //把灯取消
        DD_Character02 DD = SceneController.Get().GetCharacterByID(2) as DD_Character02;
        // The bulb and window flags change only when character 2 is holding a bulb.
        if (DD.holdBulb)
        {
            DD.transform.Find("Bulb(Clone)").gameObject.SetActive(false);
            DD.needCloseBulb = true;
            DD.openWindow = true;
        }
    }

    public void PlayMovie()
    {
        // The movie is reached through its parent with transform.Find because GameObject.Find does
        // not return inactive objects.
        GameObject tv = GameObject.Find("Scene_02/StaticObject").transform.Find("movie").gameObject;
        tv.SetActive(true);
    }
}

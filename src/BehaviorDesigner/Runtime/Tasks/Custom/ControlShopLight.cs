/*
 * Sets the two shop floors' Lights objects from firstFloorLight and secondFloorLight, and plays or
 * pauses the movie's VideoPlayer to match the first floor. The lights are switched on only when
 * ShopElectricController exists and is open. Afterwards it restores character 2's bulb child, and
 * it always succeeds.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Control Shop Light in Scene_02")]

    public class ControlShopLight : Action
    {
        public bool firstFloorLight;
        public bool secondFloorLight;

        public override TaskStatus OnUpdate()
        {
            // Without an open controller both Lights children are turned off, whatever the two
            // flags say, and the movie is left untouched.
            if (ShopElectricController.Get() != null && ShopElectricController.Get().open)
            {
                (GameObject.Find("Scene_02/Light/shop1F_light").transform.Find("Lights")).gameObject.SetActive(firstFloorLight);
                (GameObject.Find("Scene_02/Light/shop2F_light").transform.Find("Lights")).gameObject.SetActive(secondFloorLight);

                if (firstFloorLight)
                {
                    // Transform.Find also reaches an inactive movie child, whereas the
                    // GameObject.Find used for pausing returns only active objects.
                    GameObject videoObj = (GameObject.Find("Scene_02/StaticObject").transform.Find("movie")).gameObject;
                    videoObj.GetComponent<UnityEngine.Video.VideoPlayer>().Play();
                }
                else
                {
                    GameObject videoObj = GameObject.Find("Scene_02/StaticObject/movie");
                    videoObj.GetComponent<UnityEngine.Video.VideoPlayer>().Pause();
                }
            }
            else
            {
                (GameObject.Find("Scene_02/Light/shop1F_light").transform.Find("Lights")).gameObject.SetActive(false);
                (GameObject.Find("Scene_02/Light/shop2F_light").transform.Find("Lights")).gameObject.SetActive(false);
            }

            // Runs whatever the light state: if character 2 is a DD_Character02 with a Bulb(Clone)
            // child, that child is shown and needCloseBulb cleared.
            DD_Character02 dd = SceneController.Get().GetCharacterByID(2) as DD_Character02;
            if (dd)
            {
                Transform aa = dd.transform.Find("Bulb(Clone)");

                if (aa)
                {
                    dd.needCloseBulb = false;
                    aa.gameObject.SetActive(true);
                }
            }

            return TaskStatus.Success;
        }
    }
}

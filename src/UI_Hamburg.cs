/*
 * Tracks which of four ingredient slots have been dropped into the pot, each accepted once.
 * OpenHamburg reads the trigger ID of the item held by character 1 and maps it to slot 0–3. On the
 * first use of a slot it marks the slot, plays that slot's Spine animation and sound, and removes
 * the held object from the scene. One second later CheckButton shows the button, wired to confirm
 * if all four slots are used and to close otherwise. Both handlers set the input E flag and clear
 * it again through a coroutine.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Hamburg : MonoBehaviour 
{
    #region 变量声明

    public UILabel btnLab;      //按钮上的文字
    /// <summary>
    /// Indexed by the slot numbers GetItemIndex returns, so it needs at least four entries.
    /// </summary>
    public List<SkeletonAnimation> items;   //物品列表

    private ABI_Character06 abi;
    //记录制作汉堡所需食材的使用状态
    private Dictionary<int, bool> itemOwned;
    //获取的物品序号
    private int itemIndex;

    #endregion

    #region 基础方法

    void Awake()
    {
        // Keys 0–3 are the slot indices: CheckComplete needs all four true, and CheckCookNapkin
        // reads key 3.
        itemOwned = new Dictionary<int, bool>();
        //默认四种材料都没有使用
        for (int i = 0; i < 4; i++)
        {
            itemOwned.Add(i, false);
        }
    }

    void OnEnable()
    {
        // Hidden each time the panel opens; only CheckButton shows it again.
        btnLab.gameObject.SetActive(false);
    }

    #endregion

    #region 自定义方法

    public void OpenHamburg()
    {
        //判断丢入锅中的食材类型
        itemIndex = GetItemIndex();
        // -1 means the held item is no ingredient, so nothing is consumed, but the delayed button
        // check still runs.
        if (itemIndex >= 0)
        {
            //检测是否已添加该食材
            if (!itemOwned[itemIndex])
            {
                //确定食材已使用
                itemOwned[itemIndex] = true;
                //播放食材对应动画
                items[itemIndex].state.SetAnimation(0, "1", false);
                PlaySound();
                // Reached only on a slot's first use, so a duplicate ingredient is neither thrown
                // nor hidden.
                ThrowObject();
            }
        }
        //检测按钮显示状态
        Invoke("CheckButton", 1f);
    }

    //检测四种食材是否均已使用
    public bool CheckComplete()
    {
        // Guards calls made before Awake has built the dictionary.
        if (itemOwned == null)
        {
            return false;
        }
        //检测食材使用状态
        foreach (var item in itemOwned.Values)
        {
            if (!item)
            {
                return false;
            }
        }
        return true;
    }

    //检测是否已丢入纸巾
    public bool CheckCookNapkin()
    {
        if (itemOwned != null)
        {
            // Slot 3 is filled by any of three trigger IDs, per GetItemIndex.
            return itemOwned[3];
        }
        return false;
    }

    //检测按钮
    private void CheckButton()
    {
        bool isComplete = CheckComplete();
        if (isComplete)
        {
            // Assigning onClick replaces the previous handler, so only one of OnConfirm and
            // OnCloseClick is bound at a time.
            UIEventListener.Get(btnLab.gameObject).onClick = OnConfirm;
            btnLab.text = "制作";
        }
        else
        {
            UIEventListener.Get(btnLab.gameObject).onClick = OnCloseClick;
            btnLab.text = "关闭";
        }
        btnLab.gameObject.SetActive(true);
    }

    private void PlaySound()
    {
        // Uses the index from the latest GetItemIndex; only 0–3 play a sound.
        switch (itemIndex)
        {
            case 0:
                AudioController.Play("ABITakeSponge", transform.position);
                break;
            case 1:
                AudioController.Play("ABIPickUpSaucer", transform.position);
                break;
            case 2:
                AudioController.Play("ABIPickUpCactus", transform.position);
                break;
            case 3:
                AudioController.Play("ABITakeTissue", transform.position);
                break;
        }
    }

    //丢入锅中的物体刷新
    private void ThrowObject()
    {
        var abi= SceneController.Get().GetCharacterByID(1) as ABI_Character06;
        var triggerID = abi.pickUpItemTriggerID;
        var interactive = SceneController.Get().GetTriggerByID(triggerID);
        //将食材父物体归类到Items下
        interactive.transform.parent.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
        //丢入锅中后隐藏物品
        abi.holdTinyObject = false;
        UIController.Instance.throwCtrl.ABIPickUp = false;
        UIController.Instance.throwCtrl.Remove();    
        // Re-enables the field and clears hasTaken for the item's trigger before its holder is
        // hidden.
        SceneController.Get().SetInteractiveFieldByID(interactive.triggerID, true);
        SceneController.Get().GetInteractiveFieldByID(interactive.triggerID).hasTaken = false;
        interactive.transform.parent.gameObject.SetActive(false);
    }

    //检测食材类型
    private int GetItemIndex()
    {
        abi = SceneController.Get().GetCharacterByID(1) as ABI_Character06;
        var triggerID = abi.pickUpItemTriggerID;
        //海绵
        if (triggerID == 6405)
        {
            return 0;
        }
        //碟子
        if (triggerID == 6401)
        {
            return 1;
        }
        //仙人掌
        if (triggerID == 6403)
        {
            return 2;
        }
        //纸巾
        if (triggerID == 6407 || triggerID == 6408 || triggerID == 6409)
        {
            return 3;
        }
        return -1;
    }

    //每次关闭时重置E键状态
    void OnDisable()
    {
        // Clears E so the flag is not left set while the panel is closed.
        InputController.Get().Ebutton = false;
    }
    #endregion

    #region 控件方法

    //按钮--关闭
    void OnCloseClick(GameObject go)
    {
        // Only acts when WhetherMove returns true.
        if (IOSMoveController.Get().WhetherMove())
        {
            SetButton(true);
            StartCoroutine(DespawnTrans());
        }
    }

    //按钮--确定
    void OnConfirm(GameObject go)
    {
        if (IOSMoveController.Get().WhetherMove())
        {
            SetButton(true);
            StartCoroutine(DespawnTrans());
        }
        //直接播放制作动画
        SceneController.Get().PlayAnimation(6410, "cookbot_cook", false, true);
    }

    IEnumerator DespawnTrans()
    {
        // A zero-second wait still defers the reset, so Ebutton stays true until a later frame.
        yield return new WaitForSeconds(0f);
        SetButton(false);
    }

    private void SetButton(bool pressed)
    {
        InputController.Get().Ebutton = pressed;
    }
    #endregion
}

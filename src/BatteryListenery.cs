/*
 * Each frame shows the linked BatteryTrigger's state as looping battery_on or battery_off.
 * ChangeToState keeps an unchanged state from restarting.
 */
using UnityEngine;
using Spine;

public sealed class BatteryListenery : AnimationStateListener
{
    public BatteryTrigger batteryTrigger;

    void Update()
    {
        if (batteryTrigger != null)
        {
            ChangeToState(batteryTrigger.state == BatteryTrigger.BatteryState.On ? "battery_on" : "battery_off", 0, true);
        }
    }
}

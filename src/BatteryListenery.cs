using UnityEngine;
using Spine;

// the battery of chapter 10 (10410): shows whether its switch plate is on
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

/// <summary>
/// Named integer IDs for global objects and triggers. Several trigger values are the same numbers
/// as SceneCDField constants, such as 10214 and 10507.
/// </summary>
public static class ID
{
    public const int globalID_ABI10 = 1;
    public const int globalID_DD10 = 2;
    public const int globalID_Jamie10 = 20;
    public const int globalID_garbage = 10215;
    public const int globalID_Collector10 = 10401;

    // the SceneTrigger ABI carries
    public const int triggerID_ABI = 10100;

    // the items ABI carries in one hand
    public const int triggerID_light1 = 10314;
    public const int triggerID_2_light = 10309;
    public const int triggerID_broom = 10507;
    public const int triggerID_brick = 10214;
    public const int triggerID_book = 10315;
    public const int triggerID_ddArmR = 10403;
}

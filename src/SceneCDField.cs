/// <summary>
/// Groups integer IDs into INTERACTIVE_, TRIGGER_ and SPINE_ constants whose names repeat their
/// values. Many numbers appear in both the interactive and trigger groups, such as 10214, 10302 and
/// 10309. Several also equal ID constants, for example INTERACTIVE_10507 and triggerID_broom are
/// both 10507. So one number may stand for both an interactive field and a trigger, and changing
/// one constant here leaves its twins unchanged.
/// </summary>
public static class SceneCDField
{
    public const int INTERACTIVE_10214 = 10214;
    public const int INTERACTIVE_10215 = 10215;
    public const int INTERACTIVE_10216 = 10216;
    public const int INTERACTIVE_10302 = 10302;
    public const int INTERACTIVE_10303 = 10303;
    public const int INTERACTIVE_10304 = 10304;
    public const int INTERACTIVE_10305 = 10305;
    public const int INTERACTIVE_10309 = 10309;
    public const int INTERACTIVE_10310 = 10310;
    public const int INTERACTIVE_10311 = 10311;
    public const int INTERACTIVE_10312 = 10312;
    public const int INTERACTIVE_10313 = 10313;
    public const int INTERACTIVE_10314 = 10314;
    public const int INTERACTIVE_10315 = 10315;
    public const int INTERACTIVE_10316 = 10316;
    public const int INTERACTIVE_10401 = 10401;
    public const int INTERACTIVE_10403 = 10403;
    public const int INTERACTIVE_10502 = 10502;
    public const int INTERACTIVE_10507 = 10507;
    public const int INTERACTIVE_10512 = 10512;
    public const int INTERACTIVE_8206 = 8206;

    public const int TRIGGER_10101 = 10101;
    public const int TRIGGER_10102 = 10102;
    public const int TRIGGER_10103 = 10103;
    public const int TRIGGER_10214 = 10214;
    public const int TRIGGER_10215 = 10215;
    public const int TRIGGER_10216 = 10216;
    public const int TRIGGER_10301 = 10301;
    public const int TRIGGER_10302 = 10302;
    public const int TRIGGER_10306 = 10306;
    public const int TRIGGER_10307 = 10307;
    public const int TRIGGER_10308 = 10308;
    public const int TRIGGER_10309 = 10309;
    public const int TRIGGER_10310 = 10310;
    public const int TRIGGER_10314 = 10314;
    public const int TRIGGER_10315 = 10315;
    public const int TRIGGER_10316 = 10316;
    public const int TRIGGER_10401 = 10401;
    public const int TRIGGER_10402 = 10402;
    public const int TRIGGER_10403 = 10403;
    public const int TRIGGER_10405 = 10405;
    public const int TRIGGER_10406 = 10406;
    public const int TRIGGER_10507 = 10507;
    public const int TRIGGER_10512 = 10512;
    public const int TRIGGER_8206 = 8206;

    public const int SPINE_10414 = 10414;
}

// where ABI has linked the pipe of the carriage home (ABI_Character07.pipeState; 0 = not linked)
public static class CarriageHomePipeState
{
	public const int WaterState = 1;
	public const int LightState = 2;
}

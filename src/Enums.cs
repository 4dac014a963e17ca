// ids of scene 08's actors and props, by the names the chapter's listeners use
public static class Enums
{
    public enum ID
    {
        BFDIA = 1,
        GAS = 2,
        Flappy_R = 9,
        RLiquid = 16,
    }
}

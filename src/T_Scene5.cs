// ids of the fall to the ruins (puzzle 4 of chapter 10)
public static class T_Scene5
{
    public const int globalID_Bird2 = 10415;
}

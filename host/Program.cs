// The start: does the Unity player's part (see README); the boot is GameHost.Boot, which tests call too.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}

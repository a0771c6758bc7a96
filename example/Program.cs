// The console host, in the Unity player's place (filled in by the next issue).
static class Program
{
    static void Main()
    {
    }
}

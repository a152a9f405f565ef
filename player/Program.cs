// The start: plays the host's part, as the Unity player would (see README). Not written yet.
namespace Player
{
    public static class Program
    {
        public static void Main(string[] args) { }
    }
}

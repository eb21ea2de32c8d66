// Stand-in for the Unity engine (UnityEngine.Screen): the screen size the game lays out for; the host or
// a test may set it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}

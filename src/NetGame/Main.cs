using NetGame.GamePlay;

namespace NetGame
{
    /// <summary>
    /// The match's shared objects: MapRef is the spawn point table of the loaded PvP map, set by
    /// whoever loads the map.
    /// </summary>
    public static class Main
    {
        public static NetPosPointManager MapRef { get; set; }
    }
}

/*
 * Scene name constants. WindowsInfo.Init uses all of them except Start as keys for the scene
 * window lists.
 */
namespace FENDEZA
{
    public class ScenesInfo
    {
        public const string Start = "Start";
        public const string Loading = "Loading";
        public const string House = "House";
        public const string Courtyard = "Courtyard";
        public const string Update = "Update";
        public const string Sunset = "Sunset";
    }
}

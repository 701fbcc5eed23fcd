/*
 * Scene-name constants, which WindowsInfo uses as keys for each scene's window lists.
 */
using UnityEngine;

namespace FENDEZA
{
    public class ScenesInfo
    {
        public const string
            Start = "Start",
            Loading = "Loading",
            House = "House",
            Courtyard = "Courtyard",
            Update = "Update",
            Sunset = "Sunset";
    }
}

/*
 * Adds a signed amount to or subtracts it from the profile's coin balance, and saves the profile
 * immediately after each change.
 */
using UnityEngine;

namespace FENDEZA
{
    public class Currency
    {
        public Currency()
        { }

        public static void Add(int value)
        {
            GameProfile.Profile.Currency += value;
            GameProfile.SaveProfile();
        }

        public static void Minus(int value)
        {
            GameProfile.Profile.Currency -= value;
            GameProfile.SaveProfile();
        }
    }
}

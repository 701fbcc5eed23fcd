/*
 * Adds or subtracts an amount from the loaded profile's coins and saves at once, writing the main
 * and backup profile files.
 */
namespace FENDEZA
{
    public class Currency
    {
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

namespace FENDEZA
{
    public enum EType
    {
        /// <summary>
        ///   <para>Attack the other player.</para>
        /// </summary>
        Attack,
        /// <summary>
        ///   <para>Defend from opponents attack.</para>
        /// </summary>
        Defend,
        /// <summary>
        ///   <para>Sustained an attack.</para>
        /// </summary>
        Hurt,

    }
}

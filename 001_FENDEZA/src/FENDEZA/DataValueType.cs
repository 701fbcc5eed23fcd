/*
 * Lists the kinds of value a stored data item can hold.
 */
using System;


namespace FENDEZA
{
    public enum DataValueType
    {

        None, Object, String, Int, Long, Double, Boolean
    }
}

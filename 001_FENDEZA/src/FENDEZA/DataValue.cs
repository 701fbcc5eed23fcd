/*
 * Holds one tagged value. Each constructor stores its argument in the matching field and sets
 * type, which the Is* properties test. The value properties return their field whatever the type
 * is, so reading the wrong one gives that field's default (0, false or null). Reset clears every
 * value field but leaves type unchanged, so the Is* properties still report the original type.
 */
using System;

public enum DataValueType
{
    Object,
    Int,
    Long,
    Double,
    Boolean,
    String,
    CachedJson,
    None
}

namespace FENDEZA
{
    public class DataValue
    {
        private int intValue;
        private long longValue;
        private double doubleValue;
        private bool boolValue;
        private string stringValue;
        private object objectValue;

        /// <summary>
        /// None is the value only before a constructor runs; every constructor overwrites it. No
        /// Is* property tests None or CachedJson.
        /// </summary>
        private DataValueType type = DataValueType.None;

        /// <summary>
        /// Check IsInt first; for any other type this returns 0.
        /// </summary>
        public int IntValue
        {
            get
            {
                return intValue;
            }
        }
        public long LongValue
        {
            get
            {
                return longValue;
            }
        }

        public double DoubleValue
        {
            get
            {
                return doubleValue;
            }
        }

        public bool BoolValue
        {
            get
            {
                return boolValue;
            }
        }

        public string StringValue
        {
            get
            {
                return stringValue;
            }
        }

        public object ObjectValue
        {
            get
            {
                return objectValue;
            }
        }

        public bool IsBoolean
        {
            get { return type == DataValueType.Boolean; }
        }

        public bool IsDouble
        {
            get { return type == DataValueType.Double; }
        }
        public bool IsInt
        {
            get { return type == DataValueType.Int; }
        }
        public bool IsLong
        {
            get { return type == DataValueType.Long; }
        }
        public bool IsObject
        {
            get { return type == DataValueType.Object; }
        }
        public bool IsString
        {
            get { return type == DataValueType.String; }
        }

        public DataValue(int v)
        {
            type = DataValueType.Int;
            intValue = v;
        }
        public DataValue(long v)
        {
            type = DataValueType.Long;
            longValue = v;
        }


        public DataValue(double v)
        {
            type = DataValueType.Double;
            doubleValue = v;
        }

        public DataValue(bool v)
        {
            type = DataValueType.Boolean;
            boolValue = v;
        }

        public DataValue(string v)
        {
            type = DataValueType.String;
            stringValue = v;
        }


        /// <summary>
        /// Overload resolution picks the int, long, double, bool or string constructor for those
        /// static types. A value typed as object, such as object o = 5, lands here, and IsObject
        /// becomes true.
        /// </summary>
        public DataValue(object v)
        {
            type = DataValueType.Object;
            objectValue = v;
        }

        /// <summary>
        /// type is not reset, so after Reset an Int value still reports IsInt while IntValue is 0.
        /// </summary>
        public void Reset()
        {
            intValue = 0;
            longValue = 0;
            doubleValue = 0;
            boolValue = false;
            stringValue = null;
            objectValue = null;
        }
    }
}

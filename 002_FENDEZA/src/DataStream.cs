/*
 * Reads a delimited text table row by row and field by field, and wraps single typed values in a
 * tagged holder. Create splits the text into non-empty lines. NextLine must be called before any
 * getter, because it moves the row cursor off -1 and splits the current row on '▃' into fields.
 * Each getter consumes the next field in order, so the calls must follow the column layout.
 * Comma-separated list cells and runs of consecutive columns have their own readers. DataValue
 * records which constructor built it and exposes a matching Is... check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	public class DataStream
    {
        private readonly string tableName;
        private string[] lines;
        private int lineIndex;
        private string[] splits;
        private int splitsIndex;

        private DataStream(string fileName, string file, System.Text.Encoding encode)
        {
            // The characters '\r' and '\n' are split on separately with RemoveEmptyEntries, so
            // blank lines vanish: "a\r\n\r\nb" yields two lines, and Length counts only non-empty
            // rows.
            lines = file.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // The cursor starts before the first row, so the first NextLine lands on index 0.
            lineIndex = -1;
            tableName = fileName;
        }

        public int Length { get { return lines.Length; } }
        public static DataStream Create(string fileName, string file, System.Text.Encoding encode = null)
        {
            return new DataStream(fileName, file, encode == null ? System.Text.Encoding.UTF8 : encode);
        }
        public string TableName { get { return tableName; } }

        private string GetLine() { return lines[lineIndex]; }
        /// <summary>
        /// Returns the current field and advances the cursor, so reading past the last field of a
        /// row throws IndexOutOfRangeException.
        /// </summary>
        private string GetField() { return splits[splitsIndex++]; }
        private void Error(string err) { throw new System.Exception(err); }

        /// <summary>
        /// Returns false once every row is consumed. With Length 2, the third call raises lineIndex
        /// to 2 and stops without touching splits.
        /// </summary>
        public bool NextLine()
        {
            lineIndex++;
            if (lineIndex >= Length) return false;
            splits = GetLine().Split(new char[] { '▃' });
            splitsIndex = 0;
            return true;
        }

        public int Row { get { return lineIndex; } }
        /// <summary>
        /// Index of the field read last. After two getters on a row splitsIndex is 2, so Column is
        /// 1; before any read on the row it is -1.
        /// </summary>
        public int Column { get { return splitsIndex - 1; } }

        public int GetInt()
        {
            string field = GetField();
            // An empty cell yields int.MinValue rather than 0, while non-numeric text makes
            // Convert throw FormatException.
            if (string.IsNullOrEmpty(field)) return int.MinValue;
            return System.Convert.ToInt32(field);
        }

        public long GetLong()
        {
            string field = GetField();
            if (string.IsNullOrEmpty(field)) return long.MinValue;
            return System.Convert.ToInt64(field);
        }

        public float GetFloat()
        {
            string field = GetField();
            if (string.IsNullOrEmpty(field)) return float.MinValue;
            // The invariant culture is used, so "1.5" parses with a dot whatever the device locale
            // is.
            return System.Convert.ToSingle(field, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string GetString()
        {
            return GetField();
        }

        public bool GetBool()
        {
            string field = GetField();
            if (string.IsNullOrEmpty(field)) return false;
            // Any non-empty text other than "0" counts as true, so "1", "2" and "false" all read
            // as true.
            return !field.Equals("0");
        }

        /// <summary>
        /// Each of these reads one cell holding a comma-separated list. For example, "3,,5" gives
        /// [3, 5] because empty entries are dropped, and an empty cell gives an empty list.
        /// </summary>
        public List<int> GetTableString_Int() { return _GetTableString_Int(GetField()); }
        public List<long> GetTableString_Long() { return _GetTableString_Long(GetField()); }
        public List<float> GetTableString_Float() { return _GetTableString_Float(GetField()); }
        public List<bool> GetTableString_Bool() { return _GetTableString_Bool(GetField()); }
        public List<string> GetTableString_String() { return _GetTableString_String(GetField()); }

        private List<int> _GetTableString_Int(string v)
        {
            List<int> rs = new List<int>();
            string[] split = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < split.Length; i++) rs.Add(System.Convert.ToInt32(split[i]));
            return rs;
        }

        private List<long> _GetTableString_Long(string v)
        {
            List<long> rs = new List<long>();
            string[] split = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < split.Length; i++) rs.Add(System.Convert.ToInt64(split[i]));
            return rs;
        }

        private List<float> _GetTableString_Float(string v)
        {
            List<float> rs = new List<float>();
            string[] split = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < split.Length; i++) rs.Add(System.Convert.ToSingle(split[i], System.Globalization.CultureInfo.InvariantCulture));
            return rs;
        }

        private List<bool> _GetTableString_Bool(string v)
        {
            List<bool> rs = new List<bool>();
            string[] split = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Uses the same rule as GetBool: every entry except "0" becomes true.
            for (int i = 0; i < split.Length; i++) rs.Add(!split[i].Equals("0"));
            return rs;
        }

        private List<string> _GetTableString_String(string v)
        {
            List<string> rs = new List<string>();
            string[] split = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < split.Length; i++) rs.Add(split[i]);
            return rs;
        }

        /// <summary>
        /// Reads outer consecutive cells through GetInt, so empty cells become int.MinValue. With
        /// outer 0, no field is consumed.
        /// </summary>
        public List<int> GetArray_Int(int outer)
        {
            List<int> rs = new List<int>();
            for (int i = 0; i < outer; i++) rs.Add(GetInt());
            return rs;
        }

        public List<long> GetArray_Long(int outer)
        {
            List<long> rs = new List<long>();
            for (int i = 0; i < outer; i++) rs.Add(GetLong());
            return rs;
        }

        public List<float> GetArray_Float(int outer)
        {
            List<float> rs = new List<float>();
            for (int i = 0; i < outer; i++) rs.Add(GetFloat());
            return rs;
        }

        public List<bool> GetArray_Bool(int outer)
        {
            List<bool> rs = new List<bool>();
            for (int i = 0; i < outer; i++) rs.Add(GetBool());
            return rs;
        }

        public List<string> GetArray_String(int outer)
        {
            List<string> rs = new List<string>();
            for (int i = 0; i < outer; i++) rs.Add(GetString());
            return rs;
        }
    }

    /// <summary>
    /// Holds one value whose kind is chosen by the constructor. The type tag decides which Is...
    /// property is true, and the other value properties keep their defaults.
    /// </summary>
    public class DataValue
    {
        private DataValueType type = DataValueType.None;

        private int intValue;
        private long longValue;
        private double doubleValue;
        private bool boolValue;

        private string stringValue;
        private object objectValue;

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
        /// A string argument binds to the string overload instead, since that overload is more
        /// specific than object.
        /// </summary>
        public DataValue(object v)
        {
            type = DataValueType.Object;
            objectValue = v;
        }

        public int IntValue { get { return this.intValue; } }
        public long LongValue { get { return this.longValue; } }
        public double DoubleValue { get { return this.doubleValue; } }
        public bool BoolValue { get { return this.boolValue; } }
        public string StringValue { get { return this.stringValue; } }
        public object ObjectValue { get { return this.objectValue; } }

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

        /// <summary>
        /// Clears every stored value but leaves the type tag, so the Is... checks still report the
        /// original kind afterwards.
        /// </summary>
        public void Reset()
        {
            this.intValue = 0;
            this.longValue = 0L;
            this.doubleValue = 0;
            this.boolValue = false;
            this.stringValue = null;
            this.objectValue = null;
        }
    }
}

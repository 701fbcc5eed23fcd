/*
 * Reads a text table one row at a time. The constructor splits the whole text into non-empty
 * lines. NextLine moves to the next line and splits it on '▃'. Each Get call then takes the next
 * field of the current line. Scalar getters turn an empty field into a sentinel: MinValue for
 * numbers and false for bools. GetTableString_* parse one field that holds a comma-separated list,
 * and GetArray_* read several fields in a row. Callers must call NextLine before any getter and
 * must read fields in column order, because the field index only moves forward.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FENDEZA
{
    public class DataStream
    {
        private readonly string tableName;
        public int Length
        {
            get { return lines.Length; }
        }
        /// <summary>
        /// The constructor is private, so Create is the only way to build a stream. fileName is
        /// kept as TableName.
        /// </summary>
        public static DataStream Create(string fileName, string file, Encoding encode = null)
        {
            return new DataStream(fileName, file, encode ?? Encoding.UTF8);
        }


        public string TableName { get { return tableName; } }

        private string GetLine()
        {
            return lines[lineIndex];
        }
        private string GetField()
        {
            // Post-increment moves to the next field. Reading past the line's last field throws
            // IndexOutOfRangeException.
            return splits[splitsIndex++];
        }
        private string[] lines;
        private int lineIndex;
        private string[] splits;
        private int splitsIndex;
        private DataStream(string fileName, string file, Encoding encode)
        {
            // Splits on '\r' and '\n' as separate characters and drops empty entries, so "\r\n"
            // endings and blank lines leave no empty rows. Row therefore counts non-empty lines
            // only.
            lines = file.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            lineIndex = -1;
            tableName = fileName;
        }

        private void Error(string err)
        {
            throw new Exception(err);
        }

        public bool NextLine()
        {
            lineIndex++;
            if (!(lineIndex < Length)) return false;
            // Empty fields are kept here, so field positions still line up with columns.
            splits = GetLine().Split('▃');
            splitsIndex = 0;
            return true;
        }

        public int Row
        {
            get { return lineIndex; }
        }
        public int Column
        {
            // Index of the field read last. It is -1 right after NextLine.
            get { return splitsIndex - 1; }
        }
        public int GetInt()
        {
            string v = GetField();
            // An empty field returns Int32.MinValue as a no-value marker. Non-numeric text makes
            // Convert.ToInt32 throw FormatException.
            if (string.IsNullOrEmpty(v))
                return Int32.MinValue;
            return Convert.ToInt32(v);
        }
        public long GetLong()
        {
            string v = GetField();
            if (string.IsNullOrEmpty(v))
                return Int64.MinValue;
            return Convert.ToInt64(v);
        }
        public float GetFloat()
        {
            string v = GetField();
            if (string.IsNullOrEmpty(v))
                return Single.MinValue;
            // Invariant culture makes "1.5" parse the same under any system locale.
            return Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public string GetString()
        {
            return GetField();
        }
        public bool GetBool()
        {
            string v = GetField();
            if (string.IsNullOrEmpty(v))
                return false;
            // Any non-empty value other than "0" counts as true, so "false" gives true.
            return !v.Equals("0");
        }
        public List<int> GetTableString_Int()
        {
            return _GetTableString_Int(GetField());
        }
        public List<long> GetTableString_Long()
        {
            return _GetTableString_Long(GetField());
        }
        public List<float> GetTableString_Float()
        {
            return _GetTableString_Float(GetField());
        }
        public List<bool> GetTableString_Bool()
        {
            return _GetTableString_Bool(GetField());
        }
        public List<string> GetTableString_String()
        {
            return _GetTableString_String(GetField());
        }
        private List<int> _GetTableString_Int(string v)
        {
            List<int> inner = new List<int>();
            // Empty items are dropped, so "1,,2" gives [1, 2] and an empty field gives an empty
            // list. Unlike GetInt, no MinValue is inserted.
            string[] inners = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < inners.Length; j++)
                inner.Add(Convert.ToInt32(inners[j]));
            return inner;
        }
        private List<long> _GetTableString_Long(string v)
        {
            List<long> inner = new List<long>();
            string[] inners = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < inners.Length; j++)
                inner.Add(Convert.ToInt64(inners[j]));
            return inner;
        }
        private List<float> _GetTableString_Float(string v)
        {
            List<float> inner = new List<float>();
            string[] inners = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < inners.Length; j++)
                inner.Add(Convert.ToSingle(inners[j], System.Globalization.CultureInfo.InvariantCulture));
            return inner;
        }
        private List<bool> _GetTableString_Bool(string v)
        {
            List<bool> inner = new List<bool>();
            string[] inners = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Same rule as GetBool: "0,1,x" gives [false, true, true].
            for (int j = 0; j < inners.Length; j++)
                inner.Add(!inners[j].Equals("0"));
            return inner;
        }
        private List<string> _GetTableString_String(string v)
        {
            List<string> inner = new List<string>();
            string[] inners = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < inners.Length; j++)
                inner.Add(inners[j]);
            return inner;
        }
        /// <summary>
        /// Reads the next outer fields as ints. For outer 3 and fields "4", "", "7" the result is
        /// [4, Int32.MinValue, 7].
        /// </summary>
        public List<int> GetArray_Int(int outer)
        {
            List<int> res = new List<int>();
            for (int i = 0; i < outer; i++)
                res.Add(GetInt());
            return res;
        }
        public List<long> GetArray_Long(int outer)
        {
            List<long> res = new List<long>();
            for (int i = 0; i < outer; i++)
                res.Add(GetLong());
            return res;
        }
        public List<float> GetArray_Float(int outer)
        {
            List<float> res = new List<float>();
            for (int i = 0; i < outer; i++)
                res.Add(GetFloat());
            return res;
        }
        public List<bool> GetArray_Bool(int outer)
        {
            List<bool> res = new List<bool>();
            for (int i = 0; i < outer; i++)
                res.Add(GetBool());
            return res;
        }
        public List<string> GetArray_String(int outer)
        {
            List<string> res = new List<string>();
            for (int i = 0; i < outer; i++)
                res.Add(GetString());
            return res;
        }
    }
}

/*
 * Parses config rows keyed by a string ID, each carrying an int, a float and a string value read
 * in that column order. Parsing stops at the first row that throws, logs its position and table,
 * and returns the rows read so far.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FENDEZA
{
public class XGameConfig
{
public string ID { get; private set; }
public int IntValue { get; private set; }
public float FloatValue { get; private set; }
public string StringValue { get; private set; }
        public static List<XGameConfig> ToList(DataStream data)
        {
            var lst = new List<XGameConfig>();
            try
            {
                while (data.NextLine())
                {
                    var obj = new XGameConfig();
                    // ID is read with GetString here, unlike the int IDs of the other tables.
                    obj.ID = data.GetString();
                    obj.IntValue = data.GetInt();
                    obj.FloatValue = data.GetFloat();
                    obj.StringValue = data.GetString();
                    lst.Add(obj);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n"
                    , data.Row, data.Column, ex.Message, data.TableName, ex.StackTrace);
            }
            return lst;
        }
}
}

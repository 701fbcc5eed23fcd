/*
 * Builds XPreLoad16 objects from DataStream rows of ID, Path and Name for the PreLoad16 dictionary
 * in GameData. The first row that throws is logged, and the list returned holds only the rows
 * parsed before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FENDEZA
{
public class XPreLoad16
{
public int ID { get; private set; }
public string Path { get; private set; }
public string Name { get; private set; }
        public static List<XPreLoad16> ToList(DataStream data)
        {
            var lst = new List<XPreLoad16>();
            // The try spans the whole loop, so one bad row also skips every row after it.
            try
            {
                while (data.NextLine())
                {
                    var obj = new XPreLoad16();
                    obj.ID = data.GetInt();
                    obj.Path = data.GetString();
                    obj.Name = data.GetString();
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

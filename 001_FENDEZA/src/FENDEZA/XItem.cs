/*
 * Builds XItem rows from a DataStream, eleven columns each, with an int ID first and strings for
 * Name, Des and Note. GameData.LoadAll feeds it XItem.xml and indexes the result by ID. A row that
 * throws partway is dropped along with every row after it, and the error log gives the row,
 * column, message and table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FENDEZA
{
public class XItem
{
public int ID { get; private set; }
public string Name { get; private set; }
public int ExID { get; private set; }
public int IconID { get; private set; }
public int Price { get; private set; }
public string Des { get; private set; }
public int SourceMod { get; private set; }
public int Source { get; private set; }
public int BagType { get; private set; }
public int ItemType { get; private set; }
public string Note { get; private set; }
        public static List<XItem> ToList(DataStream data)
        {
            var lst = new List<XItem>();
            try
            {
                while (data.NextLine())
                {
                    var obj = new XItem();
                    // Eleven reads per row in fixed order; inserting a column in the file means
                    // inserting a matching getter call at the same position here.
                    obj.ID = data.GetInt();
                    obj.Name = data.GetString();
                    obj.ExID = data.GetInt();
                    obj.IconID = data.GetInt();
                    obj.Price = data.GetInt();
                    obj.Des = data.GetString();
                    obj.SourceMod = data.GetInt();
                    obj.Source = data.GetInt();
                    obj.BagType = data.GetInt();
                    obj.ItemType = data.GetInt();
                    obj.Note = data.GetString();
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

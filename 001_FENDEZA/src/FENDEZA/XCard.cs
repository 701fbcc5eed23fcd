/*
 * Turns each DataStream row into an XCard built from five int columns and two string columns; Name
 * is read as an int, not as text. If a getter fails partway, the row and column are logged and the
 * parse ends, returning only the cards completed before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FENDEZA
{
public class XCard
{
public int ID { get; private set; }
public int Name { get; private set; }
public string Scenename { get; private set; }
public int ThumbnailID { get; private set; }
public int Rank { get; private set; }
public int Area { get; private set; }
public string Note { get; private set; }
        public static List<XCard> ToList(DataStream data)
        {
            var lst = new List<XCard>();
            try
            {
                while (data.NextLine())
                {
                    var obj = new XCard();
                    // The getters take no column argument, so the order of these calls is what
                    // matches fields to columns.
                    obj.ID = data.GetInt();
                    obj.Name = data.GetInt();
                    obj.Scenename = data.GetString();
                    obj.ThumbnailID = data.GetInt();
                    obj.Rank = data.GetInt();
                    obj.Area = data.GetInt();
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

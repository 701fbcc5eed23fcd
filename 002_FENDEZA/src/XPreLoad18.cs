/*
 * Loads a three-column table, an integer ID then Path and Name strings. ToList reads those columns
 * in that order for each DataStream row and collects one entry per row. The properties have
 * private setters, so only parsing fills them.
 */
using System;
using UnityEngine;
namespace FENDEZA
{
    /* ID 预制体路径
    */
    public class XPreLoad18
    {
        public int ID
        {
            get;
            private set;
        }

        public string Path
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public static System.Collections.Generic.List<XPreLoad18> ToList(DataStream data)
        {
            System.Collections.Generic.List<XPreLoad18> list = new System.Collections.Generic.List<XPreLoad18>();
            try
            {
                while (data.NextLine())
                {
                    XPreLoad18 node = new XPreLoad18();
                    node.ID = data.GetInt();
                    node.Path = data.GetString();
                    node.Name = data.GetString();
                    // The node is added only once all its columns are read.
                    list.Add(node);
                }
            }
            catch (Exception ex)
            {
                // When a read throws, the loop stops and logs the row, column and table name, and
                // the rows parsed before it are returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, ex.Message, data.TableName, ex.StackTrace);
            }
            return list;
        }
    }
}

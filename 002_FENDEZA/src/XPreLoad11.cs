/*
 * Maps each DataStream row to an ID, Path and Name read in that fixed order, and ToList returns
 * all rows as a list. The private setters mean values come only from parsing and do not change
 * afterwards.
 */
using System;
using UnityEngine;
namespace FENDEZA
{
    /* ID 预制体路径
    */
    public class XPreLoad11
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

        public static System.Collections.Generic.List<XPreLoad11> ToList(DataStream data)
        {
            System.Collections.Generic.List<XPreLoad11> list = new System.Collections.Generic.List<XPreLoad11>();
            try
            {
                while (data.NextLine())
                {
                    XPreLoad11 node = new XPreLoad11();
                    node.ID = data.GetInt();
                    node.Path = data.GetString();
                    node.Name = data.GetString();
                    // A partially read row is never added.
                    list.Add(node);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop early. The failing row, column and table are logged,
                // and the earlier rows come back in the returned list.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, ex.Message, data.TableName, ex.StackTrace);
            }
            return list;
        }
    }
}

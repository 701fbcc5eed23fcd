/*
 * Holds one row of an item table and builds the whole table from a DataStream. ToList walks the
 * stream row by row, fills a new XItem from eleven columns read in a fixed order, and collects the
 * results. Every property has a private setter, so values are set only by ToList and stay fixed
 * once the list is returned. A read error ends parsing instead of skipping the bad row.
 */
namespace FENDEZA
{
using UnityEngine;
using System;
    public class XItem
    {
        public int ID
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public int ExID
        {
            get;
            private set;
        }

        public int IconID
        {
            get;
            private set;
        }

        public int Price
        {
            get;
            private set;
        }

        public string Des
        {
            get;
            private set;
        }

        public int SourceMod
        {
            get;
            private set;
        }

       public int Source
        {
            get;
            private set;
        }


        public int BagType
        {
            get;
            private set;
        }

        public int ItemType
        {
            get;
            private set;
        }

        public string Note
        {
            get;
            private set;
        }
        /// <summary>
        /// Returns an empty list when the stream yields no rows. Each NextLine call that returns
        /// true starts exactly one new node.
        /// </summary>
        public static System.Collections.Generic.List<XItem> ToList(DataStream data)
        {
            System.Collections.Generic.List<XItem> list = new System.Collections.Generic.List<XItem>();

            try
            {

                while (data.NextLine())
                {
                    XItem node = new XItem();
                    // Columns are taken in the order of these Get calls, so this order must match
                    // the table's column order. Swapping two lines puts each value into the
                    // other's property.
                    node.ID = data.GetInt();
                    node.Name = data.GetString();
                    node.ExID = data.GetInt();
                    node.IconID = data.GetInt();
                    node.Price = data.GetInt();
                    node.Des = data.GetString();
                    node.SourceMod = data.GetInt();
                    node.Source = data.GetInt();
                    node.BagType = data.GetInt();
                    node.ItemType = data.GetInt();
                    node.Note = data.GetString();
                    // A node is added only after all eleven reads succeed, so a row that throws
                    // partway never appears in the list.
                    list.Add(node);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole read. The row and column where it stopped are
                // logged with the table name, and the rows finished before it are still returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, ex.Message, data.TableName, ex.StackTrace);
            }
            return list;
        }
    }
}

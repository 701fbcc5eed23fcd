/*
 * Parses a DataStream table into XCard rows, one per line, for GameData to list and index by ID.
 */
namespace FENDEZA
{
    using System.Collections.Generic;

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
            var list = new List<XCard>();
            try
            {
                while (data.NextLine())
                {
                    var item = new XCard();
                    // The Get calls name no column, so this order of assignments decides which
                    // value lands in each property; it must match the table's column order.
                    item.ID = data.GetInt();
                    item.Name = data.GetInt();
                    item.Scenename = data.GetString();
                    item.ThumbnailID = data.GetInt();
                    item.Rank = data.GetInt();
                    item.Area = data.GetInt();
                    item.Note = data.GetString();
                    list.Add(item);
                }
            }
            catch (System.Exception error)
            {
                // A failure stops parsing. Earlier rows are kept, the row in progress is lost
                // because Add comes last, and the list is still returned.
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, error.Message, data.TableName, error.StackTrace);
            }
            return list;
        }
    }
}

/*
 * Turns a DataStream table of ID and path rows into Test objects, one per line.
 */
namespace FENDEZA
{
    using System.Collections.Generic;

    public class Test
    {
        public int ID { get; private set; }
        public string Path { get; private set; }

        public static List<Test> ToList(DataStream data)
        {
            var list = new List<Test>();
            try
            {
                while (data.NextLine())
                {
                    var item = new Test();
                    item.ID = data.GetInt();
                    item.Path = data.GetString();
                    list.Add(item);
                }
            }
            catch (System.Exception error)
            {
                // On any error the rows read so far are returned and the row in progress is
                // dropped; the log shows the row and column reached.
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, error.Message, data.TableName, error.StackTrace);
            }
            return list;
        }
    }
}

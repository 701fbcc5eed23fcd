/*
 * Parses a DataStream table into config rows keyed by a string ID, each carrying an int, a float
 * and a string value.
 */
namespace FENDEZA
{
    using System.Collections.Generic;

    public class XGameConfig
    {
        public string ID { get; private set; }
        public int IntValue { get; private set; }
        public float FloatValue { get; private set; }
        public string StringValue { get; private set; }

        public static List<XGameConfig> ToList(DataStream data)
        {
            var list = new List<XGameConfig>();
            try
            {
                while (data.NextLine())
                {
                    var item = new XGameConfig();
                    // Unlike the other row types, the ID here is read as a string, so these rows
                    // do not fit the int-keyed dictionaries GameData builds.
                    item.ID = data.GetString();
                    item.IntValue = data.GetInt();
                    item.FloatValue = data.GetFloat();
                    item.StringValue = data.GetString();
                    list.Add(item);
                }
            }
            catch (System.Exception error)
            {
                // Errors end the loop and are logged; the rows parsed up to that point are
                // returned.
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, error.Message, data.TableName, error.StackTrace);
            }
            return list;
        }
    }
}

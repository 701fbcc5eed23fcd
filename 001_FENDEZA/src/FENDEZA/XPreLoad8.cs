/*
 * Turns table rows from a DataStream into XPreLoad8 records, reading ID, Path and Name in that
 * column order for each line.
 */
using System;
using System.Collections.Generic;
namespace FENDEZA
{
public class XPreLoad8
{
     public int ID { get; private set; }
     public string Path { get; private set; }
     public string Name { get; private set; }
     public static List<XPreLoad8> ToList(DataStream data)
     {
        List<XPreLoad8> list = new List<XPreLoad8> ();
         try {
         while(data.NextLine()){
          XPreLoad8 item = new XPreLoad8 ();
          item.ID=data.GetInt();
          item.Path=data.GetString();
          item.Name=data.GetString();
         list.Add (item);
        }
       }
       catch (Exception e) {
            // Any read error stops parsing. Rows finished before the error are still returned, and
            // the partial row is dropped.
            UnityEngine.Debug.LogErrorFormat ("xml error at [{0},{1}].{2}.{3}\n{4}\n",data.Row, data.Column, e.Message,data.TableName, e.StackTrace);
      }
      return list;
   }
}
}

/*
 * Builds the seed table from a DataStream, one XSeed per line, reading the eleven columns in the
 * order they are assigned in ToList. The setters are private, so only code in this class, here
 * ToList, fills them.
 */
using System;
using System.Collections.Generic;
namespace FENDEZA
{
public class XSeed
{
     public int ID { get; private set; }
     public string Name { get; private set; }
     public int ExID { get; private set; }
     public int IconID { get; private set; }
     public int Price { get; private set; }
     public string Des { get; private set; }
     /// <summary>
     /// When a crop's last harvest is taken, Plant.HarvestCrop adds this amount to the player's
     /// coins.
     /// </summary>
     public int OutPut { get; private set; }
     public int SourceMod { get; private set; }
     public int Source { get; private set; }
     public int BagType { get; private set; }
     public string Note { get; private set; }
     public static List<XSeed> ToList(DataStream data)
     {
        List<XSeed> list = new List<XSeed> ();
         try {
         while(data.NextLine()){
          XSeed item = new XSeed ();
          item.ID=data.GetInt();
          item.Name=data.GetString();
          item.ExID=data.GetInt();
          item.IconID=data.GetInt();
          item.Price=data.GetInt();
          item.Des=data.GetString();
          item.OutPut=data.GetInt();
          item.SourceMod=data.GetInt();
          item.Source=data.GetInt();
          item.BagType=data.GetInt();
          item.Note=data.GetString();
         list.Add (item);
        }
       }
       catch (Exception e) {
            // A failed read ends parsing and logs the row, column and table. Seeds read before the
            // failure are kept.
            UnityEngine.Debug.LogErrorFormat ("xml error at [{0},{1}].{2}.{3}\n{4}\n",data.Row, data.Column, e.Message,data.TableName, e.StackTrace);
      }
      return list;
   }
}
}

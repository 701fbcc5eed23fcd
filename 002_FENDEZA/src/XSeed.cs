/*
 * Turns the seed table read through a DataStream into a list of rows, each with eleven columns of
 * identifiers, text and integer values. Every setter is private, so ToList is the only place a row
 * is filled. Plant uses these rows at harvest time: it looks up a crop's stored seedID in
 * GameData.Data.Seed and pays that seed's OutPut in coins when the crop's last harvest clears its
 * plot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FENDEZA
{
    public class XSeed 
    {
        /// <summary>
        /// ID（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// 名称（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        /// <summary>
        /// exid，service的ID（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _exid;

        /// <summary>
        /// iconid，资源ID（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _iconid;

        /// <summary>
        /// 价格（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _price;

        /// <summary>
        /// des（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _des;

        /// <summary>
        /// 产出（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _outPut;

        /// <summary>
        /// sourceMod（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _sourceMod;

        /// <summary>
        /// source（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _source;

        /// <summary>
        /// 背包类型（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _bagType;

        /// <summary>
        /// 备注（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _note;

    		/// <summary>
    		/// ID（必填项）
    		/// </summary>
    		public int ID
        {
        	// Plant.HarvestCrop looks a crop's saved seedID up in GameData.Data.Seed. Seed IDs
        	// kept in a saved profile must therefore still be found there after the table changes.
        	get { return _id; }
        	private  set { _id = value; }
        }

    		/// <summary>
    		/// 名称（必填项）
    		/// </summary>
    		public string Name
        {
        	get { return _name; }
        	private  set { _name = value; }
        }

    		/// <summary>
    		/// exid，service的ID（必填项）
    		/// </summary>
    		public int ExID
        {
        	get { return _exid; }
        	private  set { _exid = value; }
        }

    		/// <summary>
    		/// iconid，资源ID（必填项）
    		/// </summary>
    		public int IconID
        {
        	get { return _iconid; }
        	private  set { _iconid = value; }
        }

    		/// <summary>
    		/// 价格（必填项）
    		/// </summary>
    		public int Price
        {
        	get { return _price; }
        	private  set { _price = value; }
        }

    		/// <summary>
    		/// des（必填项）
    		/// </summary>
    		public string Des
        {
        	get { return _des; }
        	private  set { _des = value; }
        }

    		/// <summary>
    		/// 产出（必填项）
    		/// </summary>
    		public int OutPut
        {
        	// This is the number of coins Plant.HarvestCrop adds to the saved balance through
        	// Currency.Add, but only on the harvest that brings a crop's remaining times to zero.
        	get { return _outPut; }
        	private  set { _outPut = value; }
        }

    		/// <summary>
    		/// sourceMod（必填项）
    		/// </summary>
    		public int SourceMod
        {
        	get { return _sourceMod; }
        	private  set { _sourceMod = value; }
        }

    		/// <summary>
    		/// source（必填项）
    		/// </summary>
    		public int Source
        {
        	get { return _source; }
        	private  set { _source = value; }
        }

    		/// <summary>
    		/// 背包类型（必填项）
    		/// </summary>
    		public int BagType
        {
        	get { return _bagType; }
        	private  set { _bagType = value; }
        }

    		/// <summary>
    		/// 备注（必填项）
    		/// </summary>
    		public string Note
        {
        	get { return _note; }
        	private  set { _note = value; }
        }
 

        /// <summary>
        /// Reads rows until NextLine returns false. The eleven columns are taken in this fixed
        /// order, with strings for Name, Des and Note and integers for all the others, so the data
        /// file's columns must match this order one for one. A column added or moved in the file
        /// shifts every later field.
        /// </summary>
        static public List<XSeed> ToList(DataStream data)
        {
            List<XSeed> list = new List<XSeed>();
  
            try 
            {
                while (data.NextLine())
                {
                    // The row is added only after all eleven reads have succeeded. A read that
                    // throws partway through therefore leaves that row out entirely rather than
                    // adding it half filled.
                    XSeed table = new XSeed();   
                    table.ID = data.GetInt();
                    table.Name = data.GetString();
                    table.ExID = data.GetInt();
                    table.IconID = data.GetInt();
                    table.Price = data.GetInt();
                    table.Des = data.GetString();
                    table.OutPut = data.GetInt();
                    table.SourceMod = data.GetInt();
                    table.Source = data.GetInt();
                    table.BagType = data.GetInt();
                    table.Note = data.GetString();
                    list.Add(table);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends reading for the whole table. The row, column and table name
                // come from the stream's position at the failure, and the rows completed before it
                // are still returned to the caller.
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, ex.Message, data.TableName,ex.StackTrace);
            }
  
            return  list;
        }        
    }
}

/*
 * Turns a preload table read through a DataStream into a list of rows, each holding an integer ID,
 * a resource path and a name. Rows are filled only by ToList, because every setter is private.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FENDEZA
{
    public class XPreLoad2 
    {
        /// <summary>
        /// 唯一编号（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// 资源路径（必填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _path;

        /// <summary>
        /// 对象名称（选填项）
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

    		/// <summary>
    		/// 唯一编号（必填项）
    		/// </summary>
    		public int ID
        {
        	get { return _id; }
        	private  set { _id = value; }
        }

    		/// <summary>
    		/// 资源路径（必填项）
    		/// </summary>
    		public string Path
        {
        	get { return _path; }
        	private  set { _path = value; }
        }

    		/// <summary>
    		/// 对象名称（选填项）
    		/// </summary>
    		public string Name
        {
        	get { return _name; }
        	private  set { _name = value; }
        }
 

        /// <summary>
        /// Reads rows in order until NextLine returns false, taking columns as ID, then Path, then
        /// Name, so the data file must keep that order. Any exception stops the loop. It is logged
        /// with the stream's row, column and table name, and the rows finished so far are returned.
        /// </summary>
        static public List<XPreLoad2> ToList(DataStream data)
        {
            List<XPreLoad2> list = new List<XPreLoad2>();
  
            try 
            {
                while (data.NextLine())
                {
                    XPreLoad2 table = new XPreLoad2();   
                    table.ID = data.GetInt();
                    table.Path = data.GetString();
                    table.Name = data.GetString();
                    // The row is added only after all three reads succeed, so a read that throws
                    // never leaves a half-filled row in the list.
                    list.Add(table);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, ex.Message, data.TableName,ex.StackTrace);
            }
  
            return  list;
        }        
    }
}

/*
 * Holds the sound and music volume settings, plus sample array and dictionary fields, that
 * GameProfile writes to and reads from the config save file as LitJson text; the constructor
 * supplies the values used when no readable save exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace FENDEZA
{
	//遊戲設定檔
	[Serializable]
	public class GameConfigData
	{
		public double soundVolume;
		public double musicVolume;
		public double soundSourceVolume;
		public double musicSourceVolume;

		//以下是測試變數
		public int[] testArray;

		public Dictionary<string, string> testDic;
		public Dictionary<string, string> testDic2;
		public Dictionary<string, string> testDic3;

		/// <summary>
		/// Defaults are sound 0.5, music 0.5, sound source 1 and music source 0.2. Because these
		/// are float literals widened to double, 0.2f is stored as about 0.200000003.
		/// </summary>
		public GameConfigData()
		{
			this.soundVolume = 0.5f;
			this.musicVolume = 0.5f;
			this.soundSourceVolume = 1f;
			this.musicSourceVolume = 0.2f;

			//以下是測試變數
			this.testArray = new int[] { 1, 2, 3, 4, 5, 6, 7 };
			this.testDic = new Dictionary<string, string>();
			this.testDic.Add("test1", "1");
			this.testDic.Add("test2", "2");

			this.testDic2 = new Dictionary<string, string>();
			this.testDic2.Add("test1", "1");
			this.testDic2.Add("test2", "2");
			this.testDic3 = new Dictionary<string, string>();
		}

		//对List类型存档数据进行保存前预处理，防止List存在null数据
		public void SaveListData()
		{
		}
	}
}

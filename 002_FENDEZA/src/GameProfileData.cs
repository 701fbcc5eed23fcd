/*
 * Holds the player's saved data: currency, crops, items, seeds and card ids. Items and seeds live
 * in dictionaries sorted by id string. Before each save, GameProfile calls SaveItemDic and then
 * SaveListData, so the lists are rebuilt from the dictionaries' values in key order.
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace FENDEZA
{
	//遊戲進度檔(玩家的資料)
	[Serializable]
	public class GameProfileData
	{
		public int Currency; //玩家的金幣
		public Dictionary<string,Crop> crop;
		public List<Item> items;  //玩家的道具
		public SortedDictionary<string,Item> item;

		public List<Seed> seeds;  //玩家种子列表
		public SortedDictionary<string,Seed> seed;

		public List<int> cards;  //玩家拥有的卡片

		public GameProfileData()
		{
			this.Currency = 0;
			crop = new Dictionary<string, Crop>();

			//item
			item = new SortedDictionary<string, Item>();
			this.items = new List<Item>(item.Values);
			//seed
			seed = new SortedDictionary<string, Seed>();
			seed.Add("10050001",new Seed(10050001,99));
			seed.Add("10050002",new Seed(10050002,99));
			seed.Add("10050003",new Seed(10050003,99));
			seed.Add("10050004",new Seed(10050004,99));
			seed.Add("10050005",new Seed(10050005,99));
			seed.Add("10050006",new Seed(10050006,99));
			seed.Add("10050007",new Seed(10050007,99));
			seed.Add("10050008",new Seed(10050008,99));


			// Built from seed.Values, so the list starts with the eight default seeds in key
			// order.
			this.seeds =new List<Seed>(seed.Values);

			this.cards = new List<int>();
			this.cards.Add(20010001);
			this.cards.Add(20010002);
			this.cards.Add(20010003);
			this.cards.Add(20010004);
			this.cards.Add(20020001);
			this.cards.Add(20020002);
			this.cards.Add(20030001);
		}

		public void SaveItemDic()
		{
			this.item.Clear();
			// Clears item and refills it with every seed entry under the same key, so after this
			// call item mirrors seed.
			this.seed.ToList().ForEach(s => item.Add(s.Key, s.Value));
		}

		//对List类型存档数据进行保存前预处理，防止List存在null数据
		public void SaveListData()
		{
			this.seeds=new List<Seed>(seed.Values);
			this.items=new List<Item>(item.Values);
		}

	}

}

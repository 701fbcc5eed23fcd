/*
 * Serializable farming records: a planted crop holding its seed ID, planting time and remaining
 * harvest count, and a general item with ID and count, which seeds extend without adding fields.
 */
using System;

namespace FENDEZA
{
    // 播种的种子
    [Serializable]
    public class Crop
    {
        public int seedID;
        //播种时间
        public DateTime plantTime;

        //剩余收获次数
        public int times;

        public Crop() { }
        public Crop(int id, DateTime time)
        {
            this.seedID = id;
            this.plantTime = time;
            // A crop built through this constructor starts with three harvests left, while the
            // parameterless constructor leaves times at 0.
            this.times = 3;
        }
    }

    //物品 没有挪根的地方就用item来处理
    [Serializable]
    public class Item
    {
        //物品ID
        public int ID;
        //物品数量
        public int Count;
        public Item() { }
        public Item(int id, int count)
        {
            this.ID = id;
            this.Count = count;
        }
    }

    //种子
    [Serializable]
    public class Seed : Item
    {
        public Seed() : base()
        {

        }
        public Seed(int id, int count) : base(id, count)
        {
        }
    }
}

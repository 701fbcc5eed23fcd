/*
 * Item subtype for seeds, built with the same ID and count.
 */
namespace FENDEZA
{
    //每一个Seed用item来表示  在某一个仓位表现为item ，但是seed中针对隐藏数据
    public class Seed : Item
    {
        public Seed() { }
        public Seed(int id, int count)
        {
            ID = id;
            Count = count;
        }
    }
}

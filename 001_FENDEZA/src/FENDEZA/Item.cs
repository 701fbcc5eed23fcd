/*
 * Stack of one item kind: an item ID and the count held.
 */
namespace FENDEZA
{
    public class Item
    {
        public int ID;
        public int Count;
        public Item() { }
        public Item(int id, int count)
        {
            ID = id;
            Count = count;
        }
    }
}

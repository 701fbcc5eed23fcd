/*
 * Holds the profile state that GameProfile serializes: coins, crops keyed by land index as a
 * string, seeds and items each kept as both a sorted dictionary and a list, and card IDs. The
 * lists are rebuilt from the dictionaries before every save.
 */
using System.Collections.Generic;
using System.Linq;

namespace FENDEZA
{
public class GameProfileData
{
    public int Currency;
    public Dictionary<string, Crop> crop;//作物

    public List<Item> items;
    public SortedDictionary<string, Item> item;

    public List<Seed> seeds;
    public SortedDictionary<string, Seed> seed;

    public List<int> cards;
    public GameProfileData()
    {
        Currency = 0;
        crop = new Dictionary<string, Crop>();

        item = new SortedDictionary<string, Item>();

        items = new List<Item>(item.Values);



        seed = new SortedDictionary<string, Seed>();
        seed.Add("10050001", new Seed(10050001, 99));
        seed.Add("10050002", new Seed(10050002, 99));
        seed.Add("10050003", new Seed(10050003, 99));
        seed.Add("10050004", new Seed(10050004, 99));
        seed.Add("10050005", new Seed(10050005, 99));
        seed.Add("10050006", new Seed(10050006, 99));
        seed.Add("10050007", new Seed(10050007, 99));
        seed.Add("10050008", new Seed(10050008, 99));

        seeds = new List<Seed>(seed.Values);

        cards = new List<int>();
        cards.Add(20010001);
        cards.Add(20010002);
        cards.Add(20010003);
        cards.Add(20010004);

        cards.Add(20020001);
        cards.Add(20020002);

        cards.Add(20030001);
    }

    public void SaveItemDic()
    {
        // Clearing first lets the copy repeat on every save without Add throwing on an existing
        // key. Afterwards item holds exactly the seed entries, each Seed stored as an Item.
        item.Clear();
        seed.ToList().ForEach(s => item.Add(s.Key, s.Value));
    }

    public void SaveListData()
    {
        seeds = new List<Seed>(seed.Values);

        items = new List<Item>(item.Values);
    }
}
}

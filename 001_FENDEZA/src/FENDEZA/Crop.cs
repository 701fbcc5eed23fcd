/*
 * Holds a planted crop's seed ID and plant time, plus a harvest count that the two-argument
 * constructor sets to 3.
 */
namespace FENDEZA
{
    public class Crop
    {
        public int seedID;//种子ID
        public System.DateTime plantTime;//种下时间
        public int times;//收获次数
        public Crop() { }
        public Crop(int id, System.DateTime time)
        {
            seedID = id;
            plantTime = time;
            times = 3;
        }
    }
}

/*
 * Holds the settings that GameProfile.SaveConfig writes as JSON. The constructor supplies the
 * defaults that remain when no config file loads: both volumes at 0.5, sound source at 1.0 and
 * music source at 0.2.
 */
using System.Collections.Generic;

namespace FENDEZA
{
public class GameConfigData
{
    public double soundVolume;
    public double musicVolume;

    public double soundSourceVolume;
    public double musicSourceVolume;

    public int[] testArray;
    public Dictionary<string, string> testDic;
    public Dictionary<string, string> testDic2;
    public Dictionary<string, string> testDic3;
    public GameConfigData()
    {
        soundVolume = 0.5f;
        musicVolume = 0.5f;

        soundSourceVolume = 1.0f;
        musicSourceVolume = 0.2f;

        testArray = new int[] { 1, 2, 3, 4, 5, 6, 7 };

        testDic = new Dictionary<string, string>();
        testDic.Add("test1", "1");
        testDic.Add("test2", "2");

        testDic2 = new Dictionary<string, string>();
        testDic2.Add("test1", "1");
        testDic2.Add("test2", "2");

        testDic3 = new Dictionary<string, string>();
    }
    /// <summary>
    /// GameProfile.SaveConfig calls this right before each serialization.
    /// </summary>
    public void SaveListData()
    {

    }
}
}

/*
 * Keeps the player profile and the settings as static objects and stores each one as JSON under
 * the persistent data path, in a main file plus two backups. LoadGameProfile runs the whole cycle:
 * Init builds default objects and writes any main file that does not exist yet, each Load method
 * tries the main file, then the save backup, then the load backup, and finally both objects are
 * saved again. SaveProfile and SaveConfig without a path write the main file and the save backup,
 * while the load backup is written only after a successful load.
 */
using System.IO;
using System.Text;
using LitJson;

namespace FENDEZA
{
public class GameProfile
{
    private static string PROFILE_PATH = TPath.Sys_persistentDataPath + "Save/GameProfile";
    private static string PROFILE_PATH_BACKUP_SAVE = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_SAVE";
    private static string PROFILE_PATH_BACKUP_LOAD = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_LOAD";

    private static string CONFIG_PATH = TPath.Sys_persistentDataPath + "Save/GameConfig";
    private static string CONFIG_PATH_BACKUP_SAVE = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_SAVE";
    private static string CONFIG_PATH_BACKUP_LOAD = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_LOAD";


    /// <summary>
    /// Currency and Plant change this object in place and then call SaveProfile.
    /// </summary>
    public static GameProfileData Profile;
    public static GameConfigData Config;

    /// <summary>
    /// Replaces both objects with defaults, so it must run before the Load methods. Only the main
    /// paths are checked for existence.
    /// </summary>
    public static void Init()
    {
        Profile = new GameProfileData();
        Config = new GameConfigData();

        if (!File.Exists(PROFILE_PATH))
        {
            TPath.CreateDirectory(PROFILE_PATH);
            SaveProfile();
        }
        if (!File.Exists(CONFIG_PATH))
        {
            TPath.CreateDirectory(CONFIG_PATH);
            SaveConfig();
        }
    }

    public static void LoadGameProfile()
    {


        Init();

        LoadConfig();
        LoadProfile();

        SaveConfig();
        SaveProfile();
    }

    #region 配置存档
    public static void LoadConfig()
    {
        // The checks short-circuit, so a later file is read only if every earlier one failed. If
        // all three fail, Config keeps its previous value, which is the defaults when this is
        // called from LoadGameProfile.
        if (LoadConfig(CONFIG_PATH) || LoadConfig(CONFIG_PATH_BACKUP_SAVE) || LoadConfig(CONFIG_PATH_BACKUP_LOAD))
        {
            SaveConfig(CONFIG_PATH_BACKUP_LOAD);
        }
    }

    public static bool LoadConfig(string path)
    {
        StreamReader sr = null;
        try
        {
            sr = new StreamReader(path);
            string jsonStr = sr.ReadToEnd();
            // A null result is thrown as a JsonException, so Config stays unchanged, the read
            // counts as failed and the caller moves on to the next file.
            Config = JsonMapper.ToObject<GameConfigData>(jsonStr) ?? throw new JsonException(path);
            UnityEngine.Debug.Log(path + "读取成功");
            return true;
        }
        catch (System.Exception)
        {
            UnityEngine.Debug.Log(path + "读取错误");
            return false;
        }
        finally
        {
            if (sr != null)
                sr.Close();
        }
    }
    public static void SaveConfig()
    {
        SaveConfig(CONFIG_PATH);
        SaveConfig(CONFIG_PATH_BACKUP_SAVE);
    }

    public static void SaveConfig(string path)
    {
        Config.SaveListData();
        string jsonStr = JsonMapper.ToJson(Config);
        SaveJson(jsonStr, path);
    }
    #endregion

    #region 存档
    public static void LoadProfile()
    {
        if (LoadProfile(PROFILE_PATH) || LoadProfile(PROFILE_PATH_BACKUP_SAVE) || LoadProfile(PROFILE_PATH_BACKUP_LOAD))
        {
            SaveProfile(PROFILE_PATH_BACKUP_LOAD);
        }
    }

    public static bool LoadProfile(string path)
    {
        StreamReader sr = null;
        try
        {
            sr = new StreamReader(path);
            string jsonStr = sr.ReadToEnd();
            Profile = JsonMapper.ToObject<GameProfileData>(jsonStr) ?? throw new JsonException(path);
            UnityEngine.Debug.Log(path + "读取成功");
            return true;
        }
        catch (System.Exception)
        {
            UnityEngine.Debug.Log(path + "读取错误");
            return false;
        }
        finally
        {
            if (sr != null)
                sr.Close();
        }
    }



    public static void SaveProfile()
    {
        SaveProfile(PROFILE_PATH);
        SaveProfile(PROFILE_PATH_BACKUP_SAVE);
    }

    public static void SaveProfile(string path)
    {
        // SaveItemDic must run before SaveListData, so that the items list is rebuilt from the
        // refreshed item dictionary.
        Profile.SaveItemDic();
        Profile.SaveListData();
        string jsonStr = JsonMapper.ToJson(Profile);
        SaveJson(jsonStr, path);
    }
    #endregion

    private static void SaveJson(string jsonText, string path)
    {
        StreamWriter sw = null;
        try
        {
            // false overwrites the whole file instead of appending to it.
            sw = new StreamWriter(path, false, Encoding.UTF8);
            sw.Write(jsonText);
            sw.Flush();
        }
        finally
        {
            if (sw != null)
                sw.Close();
        }
    }
}
}

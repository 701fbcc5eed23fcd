/*
 * Keeps the player profile and the config as static objects and stores each as UTF-8 JSON under
 * the persistent data path, with two backup copies of each. LoadGameProfile runs the whole cycle.
 * Init builds fresh defaults, and writes them out if the main file is missing. Each load then
 * tries the main file, the save backup and the load backup in turn. Finally both objects are
 * written back to the main file and the save backup.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;

namespace FENDEZA
{
	public class GameProfile
	{
		/// <summary>
		/// For each file there are three paths: the main save, a copy that
		/// SaveProfile()/SaveConfig() writes next to it, and a copy written only after a successful
		/// load.
		/// </summary>
		private static string PROFILE_PATH = TPath.Sys_persistentDataPath + "Save/GameProfile";
		private static string PROFILE_PATH_BACKUP_SAVE = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_SAVE";
		private static string PROFILE_PATH_BACKUP_LOAD = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_LOAD";

		private static string CONFIG_PATH = TPath.Sys_persistentDataPath + "Save/GameConfig";
		private static string CONFIG_PATH_BACKUP_SAVE = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_SAVE";
		private static string CONFIG_PATH_BACKUP_LOAD = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_LOAD";

		public static GameProfileData Profile;
		public static GameConfigData Config;

		/// <summary>
		/// Replaces both static objects with defaults and discards any loaded data, so it must run
		/// before the Load calls. For a missing main file it creates the directory and writes the
		/// defaults to the main file and the save backup.
		/// </summary>
		public static void Init()
		{
			Profile = new GameProfileData();
			Config = new GameConfigData();
			if (!File.Exists(PROFILE_PATH))
			{
				TPath.CreateDirectory(PROFILE_PATH, false);
				SaveProfile();
			}
			if (!File.Exists(CONFIG_PATH))
			{
				TPath.CreateDirectory(CONFIG_PATH, false);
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

		public static void LoadConfig()
		{
			//前两个尝试载入之前存档文件，如果存档损坏，则尝试载入备份文件
			if (LoadConfig(CONFIG_PATH) || LoadConfig(CONFIG_PATH_BACKUP_SAVE) || LoadConfig(CONFIG_PATH_BACKUP_LOAD))
			{
                // The short-circuiting || stops at the first file that parses. For example, a
                // corrupt main file with a good save backup loads the backup and then copies it
                // here. If all three fail, Config keeps Init's defaults.
                SaveConfig(CONFIG_PATH_BACKUP_LOAD);
            }
			else
			{
			}
		}

		public static bool LoadConfig(string path)
		{
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(path);
				string json = reader.ReadToEnd();
				// A null mapping result is turned into an exception, so it counts as a failed
				// load, just like a missing or unreadable file.
				Config = JsonMapper.ToObject<GameConfigData>(json) ?? throw new JsonException(path);
				Debug.Log(path + "读取成功");
				return true;
			}
			catch (Exception e)
			{
                UnityEngine.Debug.Log(path + "读取错误");

                return false;
			}
			finally
			{
				if (reader != null) reader.Close();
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

			string json = JsonMapper.ToJson(Config);
			SaveJson(json, path);
		}

		public static void LoadProfile()
		{
            //前两个尝试载入之前存档文件，如果存档损坏，则尝试载入备份文件
            if (LoadProfile(PROFILE_PATH) || LoadProfile(PROFILE_PATH_BACKUP_SAVE) || LoadProfile(PROFILE_PATH_BACKUP_LOAD))
			{
                SaveProfile(PROFILE_PATH_BACKUP_LOAD);
            }
			else
			{
			}
		}

		public static bool LoadProfile(string path)
		{
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(path);
				string json = reader.ReadToEnd();
				Profile = JsonMapper.ToObject<GameProfileData>(json) ?? throw new JsonException(path);
				Debug.Log(path + "读取成功");
				return true;
			}
			catch (Exception e)
			{
				Debug.Log(path + "读取错误");

				return false;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		public static void SaveProfile()
		{
			SaveProfile(PROFILE_PATH);
			SaveProfile(PROFILE_PATH_BACKUP_SAVE);
		}

		public static void SaveProfile(string path)
		{
			//添加新进道具时，需要重新填入字典与list
			Profile.SaveItemDic();
			Profile.SaveListData();
			string json = JsonMapper.ToJson(Profile);
			SaveJson(json, path);
		}

		//json写入硬盘
		private static void SaveJson(string jsonText, string path)
		{
			StreamWriter writer = null;
			try
			{
				writer = new StreamWriter(path, false, Encoding.UTF8);
				writer.Write(jsonText);
				writer.Flush();
			}
			finally
			{
				if (writer != null) writer.Close();
			}
		}
	}
}

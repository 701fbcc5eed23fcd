/*
 * Wraps a parsed LitJson object and copies values from it, by key, into variables the caller
 * passes by ref. Each LoadData overload returns without touching its target when the key is
 * absent, so callers can fill in defaults first. A key that is present overwrites the target.
 * Where a float or double is wanted, values not stored as double go through a long cast.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

namespace FENDEZA
{
	public class TJson
	{
       
		public TJson(JsonData json)
		{
			Json = json;
			JsonKeys = json.Keys;
		}
		private ICollection<string> JsonKeys;
		private JsonData Json;

		public void LoadData(ref double floatConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			// A value not stored as double is read through the long cast and widened, so 3 becomes
			// 3.0.
			floatConfig = Json[key].IsDouble ? (double)Json[key] : (long)Json[key];
		}
		public void LoadData(ref int intConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			intConfig = (int)Json[key];
		}
		public void LoadData(ref string stringConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			stringConfig = (string)Json[key];
		}
		public void LoadData(ref bool boolConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			boolConfig = (bool)Json[key];
		}
		public void LoadData(ref int[] intArrayConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			JsonData jd = Json[key];
			// A new array sized to the JSON array replaces the old one, so the old length does not
			// matter; an empty JSON array gives a zero-length array.
			intArrayConfig = new int[jd.Count];
			for (int i = 0; i < jd.Count; i++)
			{
				intArrayConfig[i] = (int)jd[i];
			}
		}
		public void LoadData(ref float[] floatArrayConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			JsonData jd = Json[key];
			floatArrayConfig = new float[jd.Count];
			for (int i = 0; i < jd.Count; i++)
			{
				floatArrayConfig[i] = (float)(jd[i].IsDouble ? (double)jd[i] : (long)jd[i]);
			}
		}
		public void LoadData(ref string[] stringArrayConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			JsonData jd = Json[key];
			stringArrayConfig = new string[jd.Count];
			for (int i = 0; i < jd.Count; i++)
			{
				stringArrayConfig[i] = (string)jd[i];
			}
		}

		public void LoadData(ref Dictionary<string, string> strDicConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			JsonData jd = Json[key];
			// Unlike the array overloads, this clears and refills the passed dictionary in place,
			// so it must be non-null whenever the key exists.
			strDicConfig.Clear();
			List<string> keys = new List<string>(jd.Keys);
			for (int i = 0; i < jd.Count; i++)
			{
				strDicConfig.Add(keys[i], (string)jd[keys[i]]);
			}
		}
		public void LoadData(ref Dictionary<string, int> intDicConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			JsonData jd = Json[key];
			intDicConfig.Clear();
			List<string> keys = new List<string>(jd.Keys);
			for (int i = 0; i < jd.Count; i++)
			{
				intDicConfig.Add(keys[i], (int)jd[keys[i]]);
			}
		}
		public void LoadData(ref Dictionary<string, float> floatDicConfig, string key)
		{
			if (!JsonKeys.Contains(key))
				return;
			JsonData jd = Json[key];
			floatDicConfig.Clear();
			List<string> keys = new List<string>(jd.Keys);
			for (int i = 0; i < jd.Count; i++)
			{
				floatDicConfig.Add(keys[i], (float)(jd[keys[i]].IsDouble ? (double)jd[keys[i]] : (long)jd[keys[i]]));
			}
		}
		public void LoadData(ref Dictionary<string, Crop> PlantState, string key)
		{
			if (!JsonKeys.Contains (key))
				return;
			JsonData jd = Json [key];
			PlantState.Clear ();
			List<string> keys = new List<string> (jd.Keys);
			for (int i = 0; i < jd.Count; i++) {
				// Each entry is turned back into JSON text and mapped to a Crop, so Crop's fields
				// are filled by LitJson's object mapping.
				Crop crop = JsonMapper.ToObject<Crop> (jd[keys[i]].ToJson ());
				PlantState.Add(keys[i] ,crop);
			}
		}

}
}

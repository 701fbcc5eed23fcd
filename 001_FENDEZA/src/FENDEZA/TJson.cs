/*
 * Reads typed settings out of a LitJson object by key into variables the caller owns. Each
 * instance reads the object passed to its own constructor. Each LoadData overload checks
 * the key first; when the key is absent it returns without touching the ref argument, so callers
 * set their defaults before the call.
 */
using LitJson;
using System.Collections.Generic;


namespace FENDEZA
{
    public class TJson 
    {
        private ICollection<string> JsonKeys;
        private JsonData Json;

        public TJson(JsonData json) {
            Json = json; JsonKeys = json.Keys;
        }

        public void LoadData(ref double floatConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            // A whole number is held as an integer, which LitJson's double cast refuses.
            floatConfig = Json[key].IsDouble ? (double)Json[key] : (long)Json[key];
        }
        public void LoadData(ref int intConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            intConfig = (int)Json[key];
        }
        public void LoadData(ref string stringConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            stringConfig = (string)Json[key];
        }
        public void LoadData(ref bool boolConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            boolConfig = (bool)Json[key];
        }
        public void LoadData(ref int[] intArrayConfig,string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData array = Json[key];
            // The array is replaced rather than filled, so its length always matches the JSON
            // array; an empty JSON array gives a zero-length array.
            intArrayConfig = new int[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                intArrayConfig[i] = (int)array[i];
            }
        }
        public void LoadData(ref float[] floatArrayConfig,string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData array = Json[key];
            floatArrayConfig = new float[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                floatArrayConfig[i] = (float)(array[i].IsDouble ? (double)array[i] : (long)array[i]);
            }
        }
        public void LoadData(ref string[] stringArrayConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData array = Json[key];
            stringArrayConfig = new string[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                stringArrayConfig[i] = (string)array[i];
            }
        }
        public void LoadData(ref Dictionary<string,string> strDicConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData dic = Json[key];
            // The dictionary must already exist. It is emptied first, so the result holds exactly
            // the JSON object's pairs and Add never meets a key left over from earlier.
            strDicConfig.Clear();
            // The keys are copied into a list so the loop can pair the i-th key with its value by
            // index.
            List<string> keys = new List<string>(dic.Keys);
            for (int i = 0; i < dic.Count; ++i)
            {
                strDicConfig.Add(keys[i], (string)dic[keys[i]]);
            }
        }
        public void LoadData(ref Dictionary<string,int> intDicConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData dic = Json[key];
            intDicConfig.Clear();
            List<string> keys = new List<string>(dic.Keys);
            for (int i = 0; i < dic.Count; ++i)
            {
                intDicConfig.Add(keys[i], (int)dic[keys[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, float> floatDicConfig, string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData dic = Json[key];
            floatDicConfig.Clear();
            List<string> keys = new List<string>(dic.Keys);
            for (int i = 0; i < dic.Count; ++i)
            {
                floatDicConfig.Add(keys[i], (float)(dic[keys[i]].IsDouble ? (double)dic[keys[i]] : (long)dic[keys[i]]));
            }
        }

        public void LoadData(ref Dictionary<string,Crop> PlantState,string key)
        {
            if (!JsonKeys.Contains(key)) return;
            JsonData dic = Json[key];
            PlantState.Clear();
            List<string> keys = new List<string>(dic.Keys);
            for (int i = 0; i < dic.Count; ++i)
            {
                // Each entry is written back to JSON text and mapped onto a new Crop, so
                // JsonMapper fills the Crop's members by name.
                var crop = JsonMapper.ToObject<Crop>(dic[keys[i]].ToJson());
                PlantState.Add(keys[i], crop);
            }
        }
    }


}

// Stand-in for the Game Data Editor runtime: loads the data file (records by key, each naming its
// schema in "_gdeSchema") with LitJson, keeps every Set under its key in PlayerPrefs, and loads
// records, and the records their custom fields point at, into the generated data classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using GameDataEditor;
using UnityEngine;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		protected string _key;
		public string Key { get { return _key; } set { _key = value; } }
		public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
		public abstract void LoadFromSavedData(string dataKey);
	}

	public static class GDEDataManager
	{
		public const string SchemaField = "_gdeSchema";
		static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();
		static List<string> order = new List<string>();
		public static bool isInitialized { get; private set; }
		// Every record of the data file by key; a record is a Dictionary<string, object>.
		public static Dictionary<string, object> DataDictionary { get { return dataDictionary; } }

		// Loads the data file from Resources (e.g. "gde_data").
		public static bool Init(string dataFilePath)
		{
			TextAsset file = Resources.Load<TextAsset>(dataFilePath);
			if (file == null)
			{
				Debug.LogError("GDE data file not found: " + dataFilePath);
				return false;
			}
			dataDictionary = new Dictionary<string, object>();
			order = new List<string>();
			JsonData root = JsonMapper.ToObject(file.text);
			foreach (string key in root.Keys)
			{
				dataDictionary[key] = Convert(root[key]);
				order.Add(key);
			}
			isInitialized = true;
			return true;
		}

		static object Convert(JsonData d)
		{
			if (d == null) return null;
			if (d.IsObject)
			{
				Dictionary<string, object> o = new Dictionary<string, object>();
				foreach (string k in d.Keys) o[k] = Convert(d[k]);
				return o;
			}
			if (d.IsArray)
			{
				List<object> l = new List<object>();
				for (int i = 0; i < d.Count; i++) l.Add(Convert(d[i]));
				return l;
			}
			if (d.IsString) return (string)d;
			if (d.IsBoolean) return (bool)d;
			if (d.IsInt) return (int)d;
			if (d.IsLong) return (long)d;
			return (double)d;
		}

		public static bool Get(string key, out Dictionary<string, object> data)
		{
			object o;
			data = key != null && dataDictionary.TryGetValue(key, out o) ? o as Dictionary<string, object> : null;
			return data != null;
		}

		// The keys of every record of a schema, in file order.
		public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
		{
			keys = new List<string>();
			foreach (string key in order)
			{
				Dictionary<string, object> d = (Dictionary<string, object>)dataDictionary[key];
				object s;
				if (d.TryGetValue(SchemaField, out s) && (string)s == schema) keys.Add(key);
			}
			return keys.Count > 0;
		}

		// Drops the saved value of a record's field, so its default applies again.
		public static void ResetToDefault(string itemName, string fieldName) { PlayerPrefs.DeleteKey(itemName + "_" + fieldName); }

		public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
		public static void SetInt(string key, int val) { PlayerPrefs.SetInt(key, val); }
		public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
		public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(key, val); }
		public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }
		public static void SetString(string key, string val) { PlayerPrefs.SetString(key, val); }
		public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) == 1; }
		public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }
		public static List<float> GetFloatList(string key, List<float> defaultVal)
		{
			if (!PlayerPrefs.HasKey(key)) return defaultVal;
			List<float> list = new List<float>();
			foreach (string s in PlayerPrefs.GetString(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				list.Add(float.Parse(s, CultureInfo.InvariantCulture));
			return list;
		}
		public static void SetFloatList(string key, List<float> val)
		{
			List<string> parts = new List<string>();
			foreach (float f in val) parts.Add(f.ToString("R", CultureInfo.InvariantCulture));
			PlayerPrefs.SetString(key, string.Join(",", parts));
		}
	}
}

// Global, as in the runtime: the extensions reach every file.
public static class GDEDataExtensions
{
	static bool TryGet(Dictionary<string, object> dict, string key, out object value)
	{
		value = null;
		return dict != null && dict.TryGetValue(key, out value) && value != null;
	}
	public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
	{
		object o;
		bool ok = TryGet(dict, key, out o);
		value = ok ? System.Convert.ToInt32(o, CultureInfo.InvariantCulture) : 0;
		return ok;
	}
	public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
	{
		object o;
		bool ok = TryGet(dict, key, out o);
		value = ok ? System.Convert.ToSingle(o, CultureInfo.InvariantCulture) : 0f;
		return ok;
	}
	public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
	{
		object o;
		bool ok = TryGet(dict, key, out o);
		value = ok ? o.ToString() : null;
		return ok;
	}
	public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
	{
		object o;
		bool ok = TryGet(dict, key, out o);
		value = ok && System.Convert.ToBoolean(o, CultureInfo.InvariantCulture);
		return ok;
	}
	public static bool TryGetFloatList(this Dictionary<string, object> dict, string key, out List<float> value)
	{
		object o;
		bool ok = TryGet(dict, key, out o) && o is List<object>;
		value = new List<float>();
		if (ok) foreach (object f in (List<object>)o) value.Add(System.Convert.ToSingle(f, CultureInfo.InvariantCulture));
		return ok;
	}
	// A custom field holds the key of the record it points at.
	public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
	{
		string recordKey;
		dict.TryGetString(key, out recordKey);
		return recordKey.TryGetCustom(out value);
	}
	// Loads the record that the key names.
	public static bool TryGetCustom<T>(this string key, out T value) where T : IGDEData, new()
	{
		Dictionary<string, object> data;
		value = null;
		if (!GDEDataManager.Get(key, out data)) return false;
		value = new T();
		value.LoadFromDict(key, data);
		return true;
	}
	// Looks the key up in a dictionary of records (GDEDataManager.DataDictionary).
	public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
	{
		TValue v;
		value = null;
		if (dict == null || !dict.TryGetValue(key, out v)) return false;
		Dictionary<string, object> data = v as Dictionary<string, object>;
		if (data == null) return false;
		value = new T();
		value.LoadFromDict(key.ToString(), data);
		return true;
	}
	// Every record of T's schema (GDE<Schema>Data), in file order.
	public static List<T> GetDataList<T>() where T : IGDEData, new()
	{
		string name = typeof(T).Name;
		List<string> keys;
		GDEDataManager.GetAllDataKeysBySchema(name.Substring(3, name.Length - 7), out keys);
		List<T> list = new List<T>();
		foreach (string key in keys)
		{
			T t;
			key.TryGetCustom(out t);
			list.Add(t);
		}
		return list;
	}
}

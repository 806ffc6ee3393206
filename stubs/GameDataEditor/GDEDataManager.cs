// Stand-in for Game Data Editor's runtime: records read from a JSON TextAsset and built into the game's record classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();
		internal static Dictionary<string, object> built = new Dictionary<string, object>();

		public static bool Init(string dataFileName)
		{
			TextAsset asset = Resources.Load<TextAsset>(dataFileName);
			if (asset == null) return false;
			DataDictionary = new Dictionary<string, object>();
			built.Clear();
			using (JsonDocument doc = JsonDocument.Parse(asset.text))
				foreach (JsonProperty r in doc.RootElement.EnumerateObject())
				{
					Dictionary<string, object> record = new Dictionary<string, object>();
					foreach (JsonProperty f in r.Value.EnumerateObject()) record[f.Name] = Plain(f.Value);
					DataDictionary[r.Name] = record;
				}
			return true;
		}

		static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) list.Add(Plain(x));
					return list;
				default: return null;
			}
		}

		public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
		{
			keys = new List<string>();
			foreach (KeyValuePair<string, object> p in DataDictionary)
				if (p.Value is Dictionary<string, object> r && r.TryGetValue("_gdeSchema", out object s) && schema.Equals(s)) keys.Add(p.Key);
			return keys.Count > 0;
		}
	}

	public static class GDEExtensionMethods
	{
		public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T result) where T : new()
		{
			object o = Build(data, key, typeof(T));
			result = o is T ? (T)o : default(T);
			return o is T;
		}

		static object Build(Dictionary<string, object> data, string key, Type type)
		{
			if (key == null) return null;
			if (GDEDataManager.built.TryGetValue(key, out object o)) return o;
			if (!data.TryGetValue(key, out object r) || !(r is Dictionary<string, object> record)) return null;
			o = Activator.CreateInstance(type);
			GDEDataManager.built[key] = o;
			foreach (FieldInfo f in type.GetFields())
				if (f.Name == "Key") f.SetValue(o, key);
				else if (record.TryGetValue(f.Name, out object v) && v != null) f.SetValue(o, Value(data, v, f.FieldType));
			return o;
		}

		static object Value(Dictionary<string, object> data, object v, Type type)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				if (v is List<object> items)
					foreach (object x in items) list.Add(Value(data, x, type.GetGenericArguments()[0]));
				return list;
			}
			if (type == typeof(string) || type.IsPrimitive) return Convert.ChangeType(v, type);
			return Build(data, v as string, type);
		}
	}
}

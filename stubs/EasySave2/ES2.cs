// Stand-in for the Easy Save 2 asset: every key and value in one plain JSON object file, SaveGame.json in
// persistentDataPath, written on each Save, easy to read and edit by hand.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	public const string file = "SaveGame.json";

	public static void Save(object value, string key) { put(key, value); }
	public static void Save<T>(List<T> value, string key) { put(key, value); }
	public static void Save<KT, VT>(Dictionary<KT, VT> value, string key) { put(key, value); }

	private static void put(string key, object value)
	{
		JsonObject data = JsonStore.read(file);
		data[key] = JsonSerializer.SerializeToNode(value);
		JsonStore.write(file, data);
	}

	public static bool Exists(string key) { return JsonStore.read(file).ContainsKey(key); }

	public static T Load<T>(string key) { return JsonStore.read(file)[key].Deserialize<T>(); }
	public static List<T> LoadList<T>(string key) { return Load<List<T>>(key); }
	public static Dictionary<KT, VT> LoadDictionary<KT, VT>(string key) { return Load<Dictionary<KT, VT>>(key); }

	// Deleting the save folder's path removes the saved data.
	public static void Delete(string path)
	{
		File.Delete(Path.Combine(path, file));
	}
}

using UnityEngine;
using System.Collections.Generic;

/**
 * <p>
 * Used to manage and read game data with ES2.
 * </p>
 */
public class DB {
	
	public static bool logDB = true;
	
	/* Save data types */
	public static void saveDataInt(string key, int newValue) {
		ES2.Save(newValue,key);
		log("Saved data (Key: " + key.ToString() + " - Value: " + newValue + ")");
	}
	
	public static void saveDataFloat(string key, float newValue) {
		ES2.Save(newValue,key);
		log("Saved data (Key: " + key.ToString() + " - Value: " + newValue + ")");
	}
	
	public static void saveDataBool(string key, bool newValue) {
		ES2.Save(newValue,key);
		log("Saved data (Key: " + key.ToString() + " - Value: " + newValue + ")");
	}
	
	public static void saveDataList<T>(string key, List<T> newValue) { 
		ES2.Save<T>(newValue,key);
		log("Saved data (Key: " + key.ToString() + " - Value: " + newValue + ")");
	}
	
	public static void saveDataDictionary<KT,VT>(string key, Dictionary<KT,VT> newValue) { 
		ES2.Save<KT,VT>(newValue,key);
		log("Saved data (Key: " + key.ToString() + " - Value: " + newValue + ")");
	}
	
	/* Load data types */
	public static int loadDataInt(string key, int defaultValue, bool createAndSaveWithDefaultIfNotExist) {
		if (ES2.Exists(key)) {
			// Load data - return
			int value = ES2.Load<int>(key);
			log("Loaded data (Key: " + key.ToString() + " - Value: " + value + ")");
			return value;
		} else {
			if (createAndSaveWithDefaultIfNotExist) {
				// Save data - create new data and return it
				log("Cannot load, but creating and saving with default");
				saveDataInt(key, defaultValue);
				return defaultValue;
			} else {
				// No save data - return default
				log("Cannot load (NOT EXIST): " + key.ToString());					
				return defaultValue;
			}
		}
	}
	
	public static float loadDataFloat(string key, float defaultValue, bool createAndSaveWithDefaultIfNotExist) {
		if (ES2.Exists(key)) {
			// Load data - return
			float value = ES2.Load<float>(key);
			log("Loaded data (Key: " + key.ToString() + " - Value: " + value + ")");
			return value;
		} else {
			if (createAndSaveWithDefaultIfNotExist) {
				// Save data - create new data and return it
				log("Cannot load, but creating and saving with default");
				saveDataFloat(key, defaultValue);
				return defaultValue;
			} else {
				// No save data - return default
				log("Cannot load (NOT EXIST): " + key.ToString());					
				return defaultValue;
			}
		}
	}
	
	public static bool loadDataBool(string key, bool defaultValue, bool createAndSaveWithDefaultIfNotExist) {
		if (ES2.Exists(key)) {
			// Load data - return
			bool value = ES2.Load<bool>(key);
			log("Loaded data (Key: " + key.ToString() + " - Value: " + value + ")");
			return value;
		} else {
			if (createAndSaveWithDefaultIfNotExist) {
				// Save data - create new data and return it
				log("Cannot load, but creating and saving with default");
				saveDataBool(key, defaultValue);
				return defaultValue;
			} else {
				// No save data - return default
				log("Cannot load (NOT EXIST): " + key.ToString());					
				return defaultValue;
			}
		}
	}
	
	public static List<T> loadDataList<T>(string key, List<T> defaultValue, bool createAndSaveWithDefaultIfNotExist) { 
		if (ES2.Exists(key)) {
			// Load data - return
			List<T> value = ES2.LoadList<T>(key);
			log("Loaded data (Key: " + key.ToString() + " - Value: " + value.ToString() + ")");
			return value;
		} else {
			if (createAndSaveWithDefaultIfNotExist) {
				// Save data - create new data and return it
				log("Cannot load, but creating and saving with default");
				saveDataList(key, defaultValue);
				return defaultValue;
			} else {
				// No save data - return null
				log("Cannot load (NOT EXIST): " + key.ToString());					
				return null;
			}
		}
	}
	
	public static Dictionary<KT,VT> loadDataDictionary<KT,VT>(string key, Dictionary<KT,VT> defaultValue, bool createAndSaveWithDefaultIfNotExist) { 
		if (ES2.Exists(key)) {
			// Load data - return
			Dictionary<KT, VT> value = ES2.LoadDictionary<KT,VT>(key);
			log("Loaded data (Key: " + key.ToString() + " - Value: " + value.ToString() + ")");
			return value;
		} else {
			if (createAndSaveWithDefaultIfNotExist) {
				// Save data - create new data and return it
				log("Cannot load, but creating and saving with default");
				saveDataDictionary(key, defaultValue);
				return defaultValue;
			} else {
				// No save data - return null
				log("Cannot load (NOT EXIST): " + key.ToString());					
				return null;
			}
		}
	}

	/* Delete entire database */
	public static void deleteDatabase() {
		log("WARNING! Deleteing database...");
		ES2.Delete(Application.persistentDataPath + "/");
	}
	
	/* Are that key is exist? */
	public static bool isExist(string key) {
		return ES2.Exists(key);
	}
	
	private static void log(string info) {
		if (logDB) {
			Debug.Log("DB: " + info);
		}
	}
}

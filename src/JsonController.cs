using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Thin wrappers over Newtonsoft.Json that serialize and deserialize network payloads.
/// </summary>
public class JsonController  
{
	public static string GetJSONFromObject(object val)
	{
		string JsonValue = JsonConvert.SerializeObject (val);
		return JsonValue;
	}

	public static T GetValueFromJSON<T>(string json) {
		T obj = JsonConvert.DeserializeObject<T> (json);
		return obj;
	}
		
}

/*
 * Static helpers that turn any object into a JSON string and back again using Newtonsoft.Json.
 */
using UnityEngine;
using Newtonsoft.Json;

public class JsonController  
{
	public static string GetJSONFromObject(object val)
	{
		return JsonConvert.SerializeObject (val);
	}

	public static T GetValueFromJSON<T>(string json) {
		return JsonConvert.DeserializeObject<T> (json);
	}
		
}

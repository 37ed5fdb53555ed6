/*
 * JSON helpers: lists go through LitJson, single objects through Unity's JsonUtility. Codable is
 * an empty serializable class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Codable {
}

public static  class ServerUtils  {
	public static List<T> JsonToList<T>(string jsonArray) {
		List<T> list = new List<T>();
		var collection = LitJson.JsonMapper.ToObject<T[]>(jsonArray);

		// A null parse result gives an empty list rather than null.
		if(collection == null)
			return list;

		foreach (T t in collection) {
			list.Add(t);
		}

		return list;
	}

	public static string ListToJson<T>(List<T> list) {
		return LitJson.JsonMapper.ToJson(list);
	}

	public static string ToJson<T>(T dataObject) {
		return JsonUtility.ToJson(dataObject);
	}

	public static T FromJon<T>(string jsonString) {
		return JsonUtility.FromJson<T>(jsonString);
	}
}

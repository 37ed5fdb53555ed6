/*
 * Converts objects to and from text with Unity's JsonUtility or with XmlSerializer, writing to or
 * reading from files or strings. Both XML readers take their settings from
 * CreateSafeReaderSettings. Reading from a file swallows every exception and returns default(T),
 * while reading from text lets exceptions reach the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static  class ComLibSerialize  {

	#region JsonTechnology
	public static string SerializeToJson<T>(T obj) {
		return JsonUtility.ToJson(obj);
	}
	
	public static T DerializeFromJson<T>(string json) {
		return JsonUtility.FromJson<T>(json);
	}
	#endregion


	#region XMLtechnology
	private static XmlReaderSettings CreateSafeReaderSettings() {
		// DTDs are skipped and no resolver is set, so external entity or schema references in the
		// input are not loaded.
		return new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
	}

	/// <summary>
	/// Сериализация в xml файл
	/// </summary>
	public static void Serialize<T>(T serializebleClass, string path) {
		XmlSerializer xmlSer = new XmlSerializer(typeof(T));
		// The false argument overwrites any existing file instead of appending to it.
		using (StreamWriter sw = new StreamWriter(path, false)) {
			xmlSer.Serialize(sw, serializebleClass);
		}
	}

	/// <summary>
	/// Сериализация в string
	/// </summary>
	public static string SerializeToText<T>(T serializebleClass) {
		XmlSerializer xmlSer = new XmlSerializer(typeof(T));
		using (StringWriter sw = new StringWriter()) {
			xmlSer.Serialize(sw, serializebleClass);
			return sw.ToString();
		}
	}

	/// <summary>
	/// Десериализация из xml файла
	/// </summary>
	public static T Deserialize<T>(string path) {
		XmlSerializer xmlSer = new XmlSerializer(typeof(T));
		try {
			// FileMode.Open throws when the file does not exist, and the catch below turns that
			// into a default result.
			using (FileStream fs = new FileStream(path, FileMode.Open))
			using (XmlReader reader = XmlReader.Create(fs, CreateSafeReaderSettings())) {
				return (T)xmlSer.Deserialize(reader);
			}
		}
		catch (Exception) {
			// This is null for reference types, so a caller cannot tell a missing file from
			// malformed XML.
			return default(T);
		}
	}

	/// <summary>
	/// Десериализация из string
	/// </summary>
	public static T DeserializeFromText<T>(string text) {
		XmlSerializer xmlSer = new XmlSerializer(typeof(T));
		return (T)xmlSer.Deserialize(XmlReader.Create(new StringReader(text), CreateSafeReaderSettings()));
	}
	#endregion

	#region BASE
	/// <summary>
	/// These helpers have the same bodies as the ones in ComLibBase.
	/// </summary>
	public static void SetIdentatyTransformWithParent(Transform parent, Transform transf) {
		transf.parent = parent;
		transf.localScale = Vector3.one;
		transf.localPosition = Vector3.zero;
		transf.rotation = Quaternion.identity;
	}

	public static void SetIdentatyTransform(ref Transform transf) {
		transf.localScale = Vector3.one;
		transf.localPosition = Vector3.zero;
		transf.rotation = Quaternion.identity;
	}

	public static Vector3 CopyVector(Vector3 position) {
		return new Vector3(position.x, position.y, position.z);
	}
	#endregion
}

/*
 * Serializable pairing of a localization text asset with its language name.
 */
using UnityEngine;

[System.Serializable]
public struct LocalizationData
{
	public TextAsset localization;
	public string languageName;
}

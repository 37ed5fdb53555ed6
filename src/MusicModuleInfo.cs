/*
 * App module record with no extra fields; it carries the same platform, version and initdata as
 * AppModuleInfo.
 */
using UnityEngine;
using System;

[Serializable]
public class MusicModuleInfo : AppModuleInfo
{
	
}

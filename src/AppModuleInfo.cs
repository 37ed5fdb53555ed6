/*
 * Database record that App.Load reads to pick, create and initialize one app module.
 */
using System;

[Serializable]
public class AppModuleInfo : DBItem
{
    /// <summary>
    /// Zero matches every App platform; any other value must equal App.platform.
    /// </summary>
    public PlatformEnum platform;
    public string version;
    public DBItem initdata;
}

/*
 * Empty record type; GameModules asks the DB for items of this type and creates each one's prefab.
 */
using System;


[Serializable]
public class GameModuleInfo : DBItem
{

}

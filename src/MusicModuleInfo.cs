/*
 * Database entry type for music modules; AppModules loads it like any AppModuleInfo.
 */
using UnityEngine;

[System.Serializable]
public class MusicModuleInfo : AppModuleInfo
{
	
}

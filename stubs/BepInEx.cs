// Stand-in for the BepInEx mod loader: the base class and attributes that the plug-in declares itself
// with. The loader itself is not here; the example does its part, putting the plug-in on a GameObject.
using System;
using UnityEngine;

namespace BepInEx
{
	public class BaseUnityPlugin : MonoBehaviour { }

	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public BepInDependency(string DependencyGUID, string MinimumDependencyVersion) { }
	}
}

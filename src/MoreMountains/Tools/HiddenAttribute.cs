using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add this attribute to a field to hide it in the inspector
	/// </summary>
	public class HiddenAttribute : PropertyAttribute
	{
	}
}

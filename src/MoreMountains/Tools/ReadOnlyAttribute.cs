using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add this attribute to a var to prevent its edition in the inspector. It'll just display its value.
	/// </summary>
	public class ReadOnlyAttribute : PropertyAttribute
	{
	}
}

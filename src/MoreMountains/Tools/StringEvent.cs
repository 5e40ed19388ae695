using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// A UnityEvent with a string. Because.
	/// </summary>
	public class StringEvent : UnityEvent<string>
	{
	}
}

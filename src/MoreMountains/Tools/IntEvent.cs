using UnityEngine;
using UnityEngine.Events;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// A UnityEvent with an int. Because.
	/// </summary>
	public class IntEvent : UnityEvent<int>
	{
	}
}

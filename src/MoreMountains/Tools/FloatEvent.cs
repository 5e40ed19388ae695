using UnityEngine;
using UnityEngine.Events;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// A UnityEvent with a float. Because.
	/// </summary>
	public class FloatEvent : UnityEvent<float>
	{

	}
}

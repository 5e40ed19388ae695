using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Base class for a component the scene holds once: Instance is that component
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Component
	{
		/// the scene's component of type T
		public static T Instance { get; protected set; }

		/// <summary>
		/// On Awake, the component makes itself the instance
		/// </summary>
		protected virtual void Awake()
		{
			Instance = this as T;
		}
	}
}

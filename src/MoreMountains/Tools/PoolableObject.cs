using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add this class to an object that a pool reuses: it is turned off rather than destroyed
	/// </summary>
	public class PoolableObject : MonoBehaviour
	{
		/// <summary>
		/// Returns the bounds of the object's renderer
		/// </summary>
		public virtual Bounds GetBounds()
		{
			return GetComponent<Renderer>().bounds;
		}

		/// <summary>
		/// Recycles the object: it is deactivated, ready to be reused
		/// </summary>
		public virtual void Destroy()
		{
			gameObject.SetActive(false);
		}
	}
}

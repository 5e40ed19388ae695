using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{	
	// Guarantees the GetComponent<PoolableObject>() calls below never return null.
	[RequireComponent(typeof(PoolableObject))]
	/// <summary>
	/// Add this class to an object that you consider (additional) obstacles and it'll be recycled as soon as its bounds are out of the playable area
	/// </summary>
	public class OutOfBoundsRecycle:MonoBehaviour
	{
		/// the extra distance behind the level bounds at which to destroy the object
		public float DestroyDistanceBehindBounds=5f;

		/// <summary>
		/// On update, gets the object's bounds, checks if it's out of bounds and if needed destroys it
		/// </summary>
		protected virtual void Update()
		{
			// Checked every frame; the extra distance keeps the object alive until it is well past
			// the level bounds.
			if (LevelManager.Instance.CheckRecycleCondition(GetComponent<PoolableObject>().GetBounds(),DestroyDistanceBehindBounds))
			{
				GetComponent<PoolableObject>().Destroy();
			}		
		}
	}
}

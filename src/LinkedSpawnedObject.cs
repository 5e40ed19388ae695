/*
 * Carries In and Out vectors and an InOutSetup flag; Start and Update are empty.
 */
using UnityEngine;

public class LinkedSpawnedObject : MonoBehaviour 
{
	public Vector3 In;
	public Vector3 Out;
	public bool InOutSetup { get; set; }

	protected virtual void Start () 
	{
	
	}

	protected virtual void Update () 
	{
	
	}
}

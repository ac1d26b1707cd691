/*
 * When a collider enters this trigger, sends a CarPlayer on its root back to its checkpoint and a
 * CarAI back to its nav point.
 */
using UnityEngine;

public class CheckOut : MonoBehaviour {
	void OnTriggerEnter(Collider col)
	{
		CarPlayer cp = col.transform.root.GetComponent<CarPlayer>();
		if(cp)
		{
			cp.ReturnToCheckPoint();
		}
		
		CarAI ca = col.transform.root.GetComponent<CarAI>();
		if(ca)
		{
			ca.ReturnToNavPoint();
		}
	}
}

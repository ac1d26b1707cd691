/*
 * Spawns spark effects where this body hits something: a random spark prefab against objects with
 * a rigidbody, and a ground spark against anything else, but only above a speed threshold.
 */
using UnityEngine;

public class SparksController : MonoBehaviour {
	
	public GameObject[] sparks;
	public GameObject groundSpark;
	public float minSpeedToGroundSpark;
	
	void OnCollisionEnter (Collision col){
		// The root object is checked, so a rigidbody on the other object's root counts even when a
		// child collider was hit.
		GameObject goCol = col.collider.transform.root.gameObject;
		if (goCol.rigidbody){			
			Instantiate(sparks[Random.Range(0,sparks.Length)],col.contacts[0].point, Quaternion.identity);
		}else{
			if (rigidbody.velocity.magnitude > minSpeedToGroundSpark){
				Instantiate(groundSpark,col.contacts[0].point, Quaternion.identity);
			}
		}
	}				
}

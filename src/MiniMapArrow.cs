using UnityEngine;

//The script that changes arrow direction in the Mini Map
public class MiniMapArrow : MonoBehaviour 
{
	//The map texture
	public Texture2D texture;
	//The object to follow
	public Transform target;

	private Transform tform;
	
	//Get transform, set texture
	void Start () 
	{
		tform = transform;
		GetComponentInChildren<Renderer>().material.mainTexture = texture;
	}
	
	//Follow target
	void Update()
	{
		// Only x and z follow the target, so the arrow keeps its own height above the map.
		tform.position = new Vector3(target.position.x, tform.position.y, target.position.z);
		// Only the heading is copied, so the arrow's own tilt about x and z is kept.
		tform.rotation = Quaternion.Euler(tform.eulerAngles.x, target.eulerAngles.y, tform.eulerAngles.z);
	}
}

using UnityEngine;

[ExecuteInEditMode]
public class CheckPoint : MonoBehaviour {
	/// <summary>
	/// Shared by all instances and never reset.
	/// </summary>
	public static int count =0;
	void Start ()
	{
		// Numbers unnamed checkpoints in the editor; builds remove this component.
		if(Application.isEditor)
		{
			if(name=="CheckPoint")
			{
				count++;
				name = "CheckPoint "+count;
			}
		}
		else
		{
			Destroy(this);
		}
	}
}

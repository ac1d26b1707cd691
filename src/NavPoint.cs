/*
 * In the editor, renames objects still called NavPoint to a numbered name; builds remove this
 * component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NavPoint : MonoBehaviour {
	public static int count = 0;
	void Start ()
	{
		if(Application.isEditor)
		{
			if(name=="NavPoint")
			{
				count++;
				name = "NavPoint "+count;
			}
		}
		else
		{
			Destroy(this);
		}
	}
}

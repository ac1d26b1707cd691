/*
 * Holds the steering-wheel hand pose by freezing a left or right clip at a point set by the car's
 * steer value.
 */
using UnityEngine;

public class WheelWithHand : MonoBehaviour {
	public CarPlayer cp;
	
	public AnimationClip left;
	public AnimationClip right;
	
	Animation anim;
	
	void Start ()
	{
		anim = animation;
		anim.AddClip(left, left.name);
		anim.AddClip(right, right.name);
	}
	
	void Update ()
	{
		if(cp.steer>0)
		{
			// With steer 0.5 and a 2 s clip the pose shows at 1 s; speed 0 keeps it there.
			float time = cp.steer * right.length;
			anim[right.name].time = time;
			anim[right.name].speed = 0;
			anim.Play(right.name);
		}
		else
		{
			// Steer of zero lands here and shows the left clip's first frame.
			float time = Mathf.Abs(cp.steer) * left.length;
			anim[left.name].time = time;
			anim[left.name].speed = 0;
			anim.Play(left.name);
		}
	}
}

using UnityEngine;

//The script plays engine noises according to current RPM and plays hit sound when crashed
public class CarAudio : MonoBehaviour
{
	//Source of car engine
	public AudioSource engineSource;
	//The other source, used for crushing
	public AudioSource audioSource;
	
	//Engine loop clip
	public AudioClip engineLoop;
	//Jump start
	public AudioClip jumpStart;
	//Jump end (just land)
	public AudioClip jumpEnd;
	
	//Array of hits the car can do
	public AudioClip[] hits;

	private CarEngine CE;
	
	void Start()
	{
		// Update reads CE every frame once the engine is playing, so a CarEngine must sit on the
		// same object.
		CE = GetComponent<CarEngine>();
		
		//Setup engine loop for current car
		if(engineLoop)
		{
			// With no engineLoop the engine source never starts, so Update skips all pitch work.
			engineSource.clip = engineLoop;
			engineSource.loop = true;
			engineSource.Play();
		}
	}
	
	void Update()
	{
		//If engine is started
		if(engineSource.isPlaying)
		{
			//Store pitch
			float pitch = CE.CurrentGear >= 2 ? 0.5f + Mathf.Abs(CE.RPM) : 0.5f + Mathf.Abs(CE.RelativeEnginePower);
			
			//Clamp pitch
			pitch = Mathf.Clamp(pitch, -2.5f, 2.5f);
			
			//Apply pitch to source
			engineSource.pitch = pitch;
		}
	}
	
	//If car hits something
	void OnCollisionEnter(Collision col)
	{
		// Touching "ground" counts as landing and leaving it as take-off, so a ground collider
		// must carry that exact tag.
		if(col.transform.tag == "ground")
		{
			if(jumpEnd)
			{
				audioSource.PlayOneShot(jumpEnd);
			}
		}
		else
		{
			//Pick a random hit
			if(hits.Length > 0)
			{
				//Random hit
				AudioClip hit = hits[Random.Range(0, hits.Length)];
				
				//Play it
				audioSource.PlayOneShot(hit);
			}
		}
	}
	/// <summary>
	/// Leaving any collider not tagged "ground" plays nothing, so only take-offs from the ground
	/// are heard.
	/// </summary>
	void OnCollisionExit(Collision col)
	{
		if(col.transform.tag == "ground")
		{
			if(jumpStart)
			{
				audioSource.PlayOneShot(jumpStart);
			}
		}
	}
}

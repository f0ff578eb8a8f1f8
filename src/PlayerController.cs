/*
 * Knocks over objects the player collides with. The first TagsCol entry matching the other
 * object's tag picks the sound at the same index in SoundsCol. The object is then made dynamic,
 * retagged Temp, pushed forward and spun, and its PropsDestroyer is enabled.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour
{
	//============Breaking Objects==========//
	
	[Space(5)]
	[Header("	== Collision ==")]
	[Space(10)]

	public AudioClip[]  SoundsCol;
	/// <summary>
	/// Parallel to SoundsCol: TagsCol[i] plays SoundsCol[i], so SoundsCol needs at least as many
	/// entries.
	/// </summary>
	public string[]    TagsCol;
	
	[Range(5, 15)]
	public  float  force=7;
	

	void Start()
	{

	}

	void Update()
	{
	}

	public void OnCollisionEnter(Collision other)
	{
		for (int i = 0; i < TagsCol.Length; i++)
		{
			if (other.gameObject.CompareTag(TagsCol[i]))
			{
				Hit(other,i);
				break;
			}
		}
	
	}

	public void Hit(Collision other,int i)
	{
		if (!other.gameObject.GetComponent<Rigidbody>()) return;
		
		other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		other.gameObject.GetComponent<Rigidbody>().useGravity = true;
		// After retagging to Temp, the object matches no TagsCol entry unless Temp is listed, so
		// each object is hit once.
		other.gameObject.tag = "Temp";

		// The object must carry PropsDestroyer; its particle, when set, is spawned and destroyed
		// after 10 seconds.
		if (other.gameObject.GetComponent<PropsDestroyer>().particle)
		{
			print(TagsCol[i]);
			Destroy(Instantiate(other.gameObject.GetComponent<PropsDestroyer>().particle,
				other.transform.position,Quaternion.identity),10);
		}

		HitSound(SoundsCol[i]);
		
		// Applies an impulse of force (5 to 15) along the player's facing, plus a fixed local
		// torque.
		other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * force, ForceMode.Impulse);
		other.gameObject.GetComponent<Rigidbody>().AddRelativeTorque(0, 2000, 2000);
		other.gameObject.GetComponent<PropsDestroyer>().enabled = true;
	}

	public void HitSound(AudioClip hitSound)
	{
		AudioSource.PlayClipAtPoint(hitSound, transform.position);
	}


}

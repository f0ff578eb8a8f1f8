using UnityEngine;

public class PropsDestroyer : MonoBehaviour
{
	public GameObject particle;

	// Sits disabled on a prop; once enabled, it destroys the prop 3 seconds later.
	void Start()
	{
		Destroy(gameObject, 3);
	}
}

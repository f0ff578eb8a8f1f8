/*
 * Moves this object 0.1 local units forward each frame and destroys it after 10 seconds, or on
 * touching an object named Cube, which is destroyed with it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    bool shoot;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 10);
    }

    void Update()
    {
        transform.Translate(new Vector3(0, 0, 0.1f));
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Cube")
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }


}

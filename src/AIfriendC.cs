/*
 * Holds only a master Transform, set for each ally.
 */
using UnityEngine;

public class AIfriendC : MonoBehaviour
{
	public Transform master;
}

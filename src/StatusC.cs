/*
 * Health as ints and mana as floats, each with a maximum.
 */
using UnityEngine;

public class StatusC : MonoBehaviour
{
	public int health;
	public int maxHealth;
	public float mana;
	public float maxMana;
}

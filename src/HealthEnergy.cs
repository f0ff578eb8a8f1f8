/*
 * Drives the player's health and energy bars from its StatusC, easing each fill toward current
 * over max every frame. The player comes from the Inspector or from the Player tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthEnergy : MonoBehaviour
{
  [Space(5)]
  [Header("		 ==  Player  ==")]
  [Space(10)]
		
  public GameObject player;
  
  [Space(5)]
  [Header("		 ==  Sliders  ==")]
  [Space(10)]
  public Image healthSlider;
  public Image energySlider;

  int _currentHealth;
  int _currentEnergy;

  float _maxHealth;
  float _maxEnergy;

  private void Awake()
  {
    if (!player) player = GameObject.FindWithTag("Player");
  }

  void Update()
  {
    // Nothing happens until a player exists, and a player without StatusC leaves the bars as they
    // are.
    if (!player) return;
    if (player.GetComponent<StatusC>())
    {
      _maxHealth = player.GetComponent<StatusC>().maxHealth;
      _maxEnergy = player.GetComponent<StatusC>().maxMana;
      _currentHealth = player.GetComponent<StatusC>().health;
      // Mana is floored, so 7.9 out of 10 shows as 0.7.
      _currentEnergy = Mathf.FloorToInt(player.GetComponent<StatusC>().mana);
      // 1.5 × fixedDeltaTime is 0.03 at the default 0.02, closing 3% of the gap each frame.
      healthSlider.fillAmount = Mathf.Lerp(healthSlider.fillAmount, _currentHealth / _maxHealth, 1.5f * Time.fixedDeltaTime);
      energySlider.fillAmount = Mathf.Lerp(energySlider.fillAmount, _currentEnergy / _maxEnergy, 1.5f * Time.fixedDeltaTime);
    }
  }
}

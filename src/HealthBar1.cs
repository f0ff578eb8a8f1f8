/*
 * Shows this object's StatusC health as an image fill that eases toward health / maxHealth each
 * frame, and labels NameText with the object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar1 : MonoBehaviour {
  public Text NameText;
	
	public Image _healthSlider;
  
  int _currentHealth;
  float _maxHealth;
  // Use this for initialization
  void Start()
  {
      // maxHealth is read once, so later changes to it are not reflected.
      _maxHealth = GetComponent<StatusC>().maxHealth;
      if(NameText)
      NameText.text =   gameObject.name;
  }
 
  //===========================//
  void Update()
  {
      // While health is above maxHealth, the bar is left unchanged.
      if (GetComponent<StatusC>().health <= GetComponent<StatusC>().maxHealth)
      {
          _currentHealth = GetComponent<StatusC>().health;
          // 2.5 × fixedDeltaTime is 0.05 at the default 0.02, closing 5% of the gap each frame.
          _healthSlider.fillAmount = Mathf.Lerp(_healthSlider.fillAmount, _currentHealth / _maxHealth, 2.5f * Time.fixedDeltaTime);
      }
  }
  


}

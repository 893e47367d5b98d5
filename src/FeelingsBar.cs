/*
 * Wraps a Slider. SetMaxBar always sets the maximum to 100 and uses status as the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeelingsBar : MonoBehaviour
{
  public Slider slider;

  public void SetMaxBar(int status)
  {
    slider.maxValue = 100;
    slider.value = status;
  }

  public void SetStatus(int status)
  {
    slider.value = status;
  }
}

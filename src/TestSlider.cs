/*
 * Each frame, fills the UI Root slider from 0 to 1 over the first second.
 */
using UnityEngine;

public class TestSlider : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        UISlider slider = GameObject.Find("UI Root/Slider").GetComponent<UISlider>();
        // Lerp clamps t: at 0.5 s the value is 0.5, after 1 s it stays 1.
        slider.value = Mathf.Lerp(0, 1f, Time.time);
    }
}

/*
 * Regenerates energy toward 100 over time, lets callers spend it or refill it, and shows it as an
 * Image fill amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Energy : MonoBehaviour {

    public float energy = 100;
    public float regenerationSpeed = 3.0f;

    public Image healthSlider;
    public Image energySlider;
	// Update is called once per frame
	void Update () {
        if (energy < 100)
        {
            // One frame's gain can carry energy slightly past 100, for example 99.99 plus 0.05.
            energy += Time.deltaTime * regenerationSpeed;
        }

        // Dividing by 100 maps full energy to a fill of 1.
        energySlider.fillAmount = energy / 100;
	}

    public void UseEnergy (float damage)
    {
        energy -= damage;
    }

    public void ApplyEnergy ()
    {
        energy = 100;
    }
}

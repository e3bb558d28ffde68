/*
 * Pulses a UI image between its start color and size and endColor at 1.2x scale, beating faster as
 * hpBar empties. The rate is 10 × (1 − fillAmount) per second: a full bar stops the pulse, a half
 * bar runs at 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class heartBeat : MonoBehaviour {
    private bool isDown = false;
    private float forceAmount;
    private float forceFactor;
    private Color startColor;
    public Color endColor;
    private Vector3 startSize;
    private Vector3 endSize;

    private Image im;
    public Image hpBar;

	void Start () {
        startSize = transform.localScale;
        im = GetComponent<Image>();
        startColor = im.color;
        endSize = Vector3.one * 1.2f;
	}
	void Update () {

        
        if (isDown == false) {
                // At fill 0.2 the rate is 8, so each half beat takes 0.125 s.
                forceAmount += Time.deltaTime * (10f - hpBar.fillAmount*10f);
            if (forceAmount >= 1) {
                isDown = !isDown;
            }

        } else {
            forceAmount -= Time.deltaTime * (10f - hpBar.fillAmount * 10f);
                if (forceAmount <= 0) {
                    isDown = !isDown;
                }

        }


        im.color = Color.Lerp(startColor, endColor, forceAmount);
        transform.localScale = Vector3.Lerp(startSize, endSize, forceAmount);
	}
}

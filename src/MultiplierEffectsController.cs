/*
 * Each frame shows the effect matching the score multiplier, effects[m - 2] for multiplier m, and
 * hides the rest; multiplier 3 shows only effects[1], and multiplier 1 hides all.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierEffectsController : MonoBehaviour {

	public GameObject[] effects;
	
	// Update is called once per frame
	void Update () {

		if (ScoreManager.instance != null) {
			if (ScoreManager.instance.multiplier > 1) {
				for (int i = 0; i < effects.Length; i++) {

					if (ScoreManager.instance.multiplier == (i + 2)) {
						effects [i].gameObject.SetActive (true);

					} else {
						effects [i].gameObject.SetActive (false);
					}
				}
			} else {
				for (int i = 0; i < effects.Length; i++) {
					effects [i].gameObject.SetActive (false);
				}
			}
		}
		
	}
}

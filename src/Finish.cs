/*
 * Plays the finish particles when the game-over event reports a win, listening only while enabled.
 */
using UnityEngine;

public class Finish : MonoBehaviour {
	[SerializeField]
	private ParticleSystem effect;

	private void OnEnable() {
		GameManager.OnGameOver += FinishEffect;
	}

	private void OnDisable() {
		GameManager.OnGameOver -= FinishEffect;
	}

	private void FinishEffect(bool won) {
		if(won) {
			effect.Play();
		}
	}
}

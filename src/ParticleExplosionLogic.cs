/*
 * Fires a one-shot particle burst in color cc and destroys its GameObject five seconds later; Do
 * and DoDexGame run the same steps.
 */
using UnityEngine;

public class ParticleExplosionLogic : MonoBehaviour {
	public ParticleAnimator particleAnimator;
	public Color cc;
	public Color ccFirst;
	public Color ccSecond;
	public Color ccPink;
	public Color ccBlue;
	public Color ccWhite;
	public Color ccGreen;
	public void Do(){
		Color[] colors =particleAnimator.colorAnimation;
		// Every color-animation key gets cc with its own random alpha from 0.2 to 0.5.
		for (int i = 0, j = particleAnimator.colorAnimation.Length; i < j; i++)
		{
			cc.a = Random.Range(0.2f, 0.5f);
			colors[i] = cc;
		}
		particleAnimator.colorAnimation = colors;
		// Integer Random.Range excludes its upper bound, so 100 to 199 particles are emitted.
		GetComponent<ParticleEmitter> ().Emit(Random.Range(100,200));
		Destroy (gameObject, 5f);
	}

	// Dex Game Particle explosion ...
	public void DoDexGame(){
		Color[] colors =particleAnimator.colorAnimation;
		for (int i = 0, j = particleAnimator.colorAnimation.Length; i < j; i++)
		{
			cc.a = Random.Range(0.2f, 0.5f);
			colors[i] = cc;
		}
		particleAnimator.colorAnimation = colors;
		GetComponent<ParticleEmitter> ().Emit(Random.Range(100,200));
		Destroy (gameObject, 5f);
	}


}

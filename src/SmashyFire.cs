using UnityEngine;

/// <summary>
/// Flamey's ability: a bounce fans its flame.
/// </summary>
public class SmashyFire : MonoBehaviour, IAbility {
	public GameObject flame;
	public ParticleSystem flameemitter;

	public void Activate() {
		if (flameemitter != null) {
			flameemitter.Play();
		}
	}

	public void SuperActivate() {
		Activate();
	}

	public bool Shoot() {
		return false;
	}
}

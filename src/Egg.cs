using UnityEngine;

/// <summary>
/// An egg in play: it bounces like a ball but has no ability and adds no combo.
/// </summary>
public class Egg : MonoBehaviour, IAbility {
	public void Activate() {
	}

	public void SuperActivate() {
	}

	public bool Shoot() {
		return false;
	}
}

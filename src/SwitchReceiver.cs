using UnityEngine;

/// <summary>
/// A block a PressSwitch opens: it lets balls through while the switch is on, flashes at the
/// switch's warnings, and closes when it is done.
/// </summary>
public class SwitchReceiver : MonoBehaviour, ISwitch {
	private Collider2D block;
	private Renderer look;

	void Start() {
		block = GetComponent<Collider2D>();
		look = GetComponent<Renderer>();
	}

	public void SwitchPressed() {
		block.enabled = false;
		look.enabled = false;
	}

	public void SwitchWarning() {
		look.enabled = !look.enabled;
	}

	public void SwitchDone() {
		block.enabled = true;
		look.enabled = true;
	}
}

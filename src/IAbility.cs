/// <summary>
/// What a smashy can do: a bounce activates it (super when the combo is at its top), and a tap
/// on the smashy shoots it.
/// </summary>
public interface IAbility {
	void Activate();
	void SuperActivate();
	bool Shoot();
}

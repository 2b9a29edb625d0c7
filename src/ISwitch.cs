/// <summary>
/// What a PressSwitch signals: pressed, the warning flashes near the end, and done.
/// </summary>
public interface ISwitch {
	void SwitchPressed();
	void SwitchWarning();
	void SwitchDone();
}

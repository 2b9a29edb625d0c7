/// <summary>
/// A level part that waits for the level to start.
/// </summary>
public interface IDelay {
	void Begin();
}

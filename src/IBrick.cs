/// <summary>
/// A brick kind: DestroyBrick hands it each hit, with the hit's strength (special).
/// </summary>
public interface IBrick {
	void Collide(Ball ball, int special);
}

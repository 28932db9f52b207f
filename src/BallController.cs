/// <summary>
/// Declares a controller type that adds no members to PhysController.
/// </summary>
public class BallController : PhysController
{
}

/// <summary>
/// A Controller subclass with no members, so its Init runs only the base behaviour.
/// </summary>
public class DeadZoneController : Controller
{
}

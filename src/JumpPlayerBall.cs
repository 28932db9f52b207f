using UnityEngine;

/// <summary>
/// Same jump behaviour as JumpBall, kept as its own component type.
/// </summary>
public class JumpPlayerBall : JumpBall
{

}

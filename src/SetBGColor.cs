using UnityEngine;

/// <summary>
/// Tints a sprite with the current level's background colour.
/// </summary>
public class SetBGColor : CustomAction
{
    public SpriteRenderer bgColor;
    public override void Init()
    {
        base.Init();
        AppController.Level level = AppController.Instance.GetCurrentLevel();
        if (level != null)
        {
            // If there is no current level, the sprite keeps its existing colour.
            bgColor.color = level.bgColor;
        }
    }
}

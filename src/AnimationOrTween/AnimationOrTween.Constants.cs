namespace AnimationOrTween
{
    /// <summary>
    /// Animation play direction enum.
    /// </summary>
    public enum Direction { Reverse = -1, Toggle, Forward }

    /// <summary>
    /// What to do if the active state doesn't match the current animation direction.
    /// </summary>
    public enum EnableCondition { DoNothing, EnableThenPlay, }

    /// <summary>
    /// What to do with the object when the animation finishes.
    /// </summary>
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable, DisableAfterForward }
}

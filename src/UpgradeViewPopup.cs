using UnityEngine;

/// <summary>
/// List of the steps of one upgrade category (placeholder; its screen is part 4).
/// </summary>
public class UpgradeViewPopup : UIBase
{
    public void Init(eUpgradeButtonType type, System.Action refreshAction)
    {
    }
}

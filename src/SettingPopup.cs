using UnityEngine;

/// <summary>
/// Settings popup (placeholder; its screen is part 5).
/// </summary>
public class SettingPopup : UIBase
{
}

/// <summary>
/// Holds shared constants: a 720×1280 reference screen size and the prefab path prefix.
/// </summary>
public class Defines
{
    public const float BASE_SCREEN_WIDTH = 720.0f;
    public const float BASE_SCREEN_HEIGHT = 1280.0f;

    public const string PREFAB_PATH = "Prefabs/";
}

/// <summary>
/// Empty class marked serializable; it holds no data or behavior.
/// </summary>
[System.Serializable]
public class ImageNumberFontChar
{
}

using UnityEngine;

/// <summary>
/// Project addition to NGUI's UISprite: the art is drawn at a fifth of its display size.
/// </summary>
public static class UISpriteExtension
{
	public static void MakePixelPerfect_x5(this UISprite sprite)
	{
		sprite.MakePixelPerfect();
		int width = sprite.width * 5;
		int height = sprite.height * 5;
		sprite.width = width;
		sprite.height = height;
	}
}

using UnityEngine;

public partial class QueThreeScript
{
	/// <summary>
	/// Keeps the texture behind an outline's grey sprite in the given field (AGI1 to AGI3).
	/// </summary>
	void applyImgTexture(Sprite sprite, ref Texture2D texture)
	{
		texture = sprite.texture;
	}
}

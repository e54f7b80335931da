/*
 * Texture wrap modes with fixed values 0 to 2.
 */
namespace Spine {
	public enum TextureWrap {
		MirroredRepeat = 0,
		ClampToEdge = 1,
		Repeat = 2
	}
}

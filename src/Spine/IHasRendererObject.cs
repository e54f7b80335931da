/*
 * Exposes an untyped renderer object held by the implementing type.
 */
namespace Spine {
	public interface IHasRendererObject {
		object RendererObject { get; }
	}
}

using System;

namespace Spine {
	public interface TextureLoader {
		
		/// <summary>
		/// Module: Custom | This method is not provided by spine-runtimes.<para></para>
		/// Load the texture for the given <see cref="AtlasPage"/>. Called if the <see cref="AtlasPage.rendererObject"/> is null.
		/// </summary>
		/// <param name="page">The atlas page for which to load the texture.</param>
		void Load (AtlasPage page, string path);
		/// <summary>
		/// Object here is System.Object through the using directive, so any texture type can be
		/// passed.
		/// </summary>
		void Unload (Object texture);
	}
}

namespace Spine {
	/// <summary>
	/// Used by <see cref="Atlas"/> to load textures.
	/// </summary>
	public interface TextureLoader {
		/// <summary>
		/// Loads the texture at a specific path
		/// </summary>
		/// <param name="page">The page which defines the path</param>
		/// <param name="path">The texture path</param>
		void Load (AtlasPage page, string path);

		/// <summary>
		/// Unloads the texture 
		/// </summary>
		/// <param name="texture">The texture to be unloaded</param>
		void Unload (object texture);
	}
}

namespace tk2dRuntime
{
    /// <summary>
    /// Implementers report whether they use a sprite collection and can be rebuilt on demand.
    /// </summary>
    public interface ISpriteCollectionForceBuild
    {	// Check to see if a sprite collection exists in this item
        /// <returns><c>true</c> if this instance uses sprite collection the specified spriteCollection; otherwise, <c>false</c>.</returns>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		/// <summary>
		/// Force rebuild of item
		/// </summary>
        void ForceBuild();
    }
}

/// <summary>
/// Flags stored in rawTileFlagsAndRotations
/// Rotation codes stored in the upper 8 bits
/// </summary>
[System.Flags] public enum tk2dTileFlags
	{
		/// <summary>
		/// Flags occupy bits 24 to 26, leaving the lower 24 bits free; FlipX | Rot90 is 0x05000000.
		/// </summary>
		None = 0,
		FlipX = (1 << 24),
		FlipY = (1 << 25),
		Rot90 = (1 << 26)
	}

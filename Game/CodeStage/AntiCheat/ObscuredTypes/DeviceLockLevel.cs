namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Determines how strictly a device lock should be applied.
	/// </summary>
	/// <see cref="ObscuredPrefs.DeviceLock"/>
	/// <see cref="ObscuredPrefs.DeviceLockLevel"/>
	public enum DeviceLockLevel : byte
	{
		/// <summary>
		/// Device lock is disabled.
		/// </summary>
		None,
		/// <summary>
		/// Same device ids will be treated as same, different ones - as different (like they are).
		/// </summary>
		Soft,
		/// <summary>
		/// In addition to the <see cref="DeviceLockLevel.Soft"/> it also checks device ids to be a real ones.
		/// </summary>
		Strict
	}
}

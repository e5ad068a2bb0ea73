namespace Prisarix.OPS.OpsModule
{
	/// <summary>
	/// Service that sets the sound zone of every notifier placed on the drawing: once created, a
	/// notifier gets the farthest point of its room as the reach of its sound.
	/// </summary>
	public interface IOpsNotifierSoundZoneService
	{
	}
}

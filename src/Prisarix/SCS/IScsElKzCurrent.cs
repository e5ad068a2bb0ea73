namespace Prisarix.SCS
{
	/// <summary>
	/// Short-circuit current settings.
	/// </summary>
	public interface IScsElKzCurrent
	{
		/// <summary>
		/// флаг разложения токов КЗ на фазные составующие
		/// </summary>
		bool IsZ { get; set; }
	}
}

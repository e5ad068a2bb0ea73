namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
	public enum EntityInstallTypeEnum
	{
		/// <summary>
		/// Simple is the first member and the default value of the enum.
		/// </summary>
		Simple,
		Raised,

		/// <summary>
		/// One entity on the row line: the plain kind, the same as <see cref="Simple"/>.
		/// </summary>
		Default = Simple,

		/// <summary>
		/// An entity of a pair set apart across the row (a width offset).
		/// </summary>
		Twin = Raised + 1
	}
}

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
	public enum EntityInstallTypeEnum
	{
		/// <summary>
		/// Simple is the first member and the default value of the enum.
		/// </summary>
		Simple,
		Raised
	}
}

using System;
using Prisarix.Platform.Application;
using Prisarix.Studio;
using Prisarix.Utils;
using ICadProtectionInformation = Prisarix.Acad.ICadProtectionInformation;

namespace Prisarix.ASU.AddIn.Hosting
{
	/// <summary> Информация о приложении АСУ </summary>
	[Component]
	public sealed class AsuApplicationInformation : IPartOfApplicationInformation
	{
		public AsuApplicationInformation(ICadProtectionInformation cadProtectionInformation)
		{
			Guard.ThrowIf.Argument.IsNull(cadProtectionInformation);


			// Company comes from the running CAD platform, so it depends on the host platform.
			Company = PlatformInformation.GetDeveloperCompany(CwPlatform.CadPlatform);

			// получаем версию, как числовое значение - 'VERSION' признак системы
			Version = cadProtectionInformation.GetVersionName();

			// A support site is given only on the EvviVel platform; on other platforms it stays an
			// empty string.
			if (CwPlatform.CadPlatform == CadPlatform.EvviVel)
			{
				SupportInet = "https://support.example/";
			}

			Description = string.Empty;
		}

		public ApplicationTypeEnum ApplicationType => ApplicationTypeEnum.ASU;

		public string EnablerFileName => "asuenablers.xml";

		public string Company { get; }

		public string Version { get; }

		public string Description { get; }

		public string MenuFileName => "asumenu.MNU";

		public string CuiFileName => "asumenu.cui";

		public string CuixFileName => "asumenu.cuix";

		public string MenuGroupName => "PS_ASU";

		public string MenuMainToolbarName => "АСУ";

		public string SupportEmail => string.Empty;

		/// <summary>
		/// Defaults to empty so that only the platform check above fills it.
		/// </summary>
		public string SupportInet { get; } = string.Empty;


		public string UserDataDirectoryName => "WelterenAsu";
	}
}

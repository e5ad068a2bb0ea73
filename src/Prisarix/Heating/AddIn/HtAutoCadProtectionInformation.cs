/*
 * Supplies the AutoCAD-specific protection values for the heating add-in, all of them constants: a
 * feature name, version "22.0", a call count of 2 and an empty icon name.
 */
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Heating.AddIn
{
	[Component]
	[CadDependency(CadPlatform.AutoCad)]
	public sealed class HtAutoCadProtectionInformation : ICadProtectionInformation
	{
		public string GetFeatureName()
		{
			return "PSHeatingCS FEATURE_CODE_PLACEHOLDER 19";
		}

		public string GetVersionName()
		{
			return "22.0";
		}

		public int GetProtectionCallCount()
		{
			return 2;
		}

		public string GetFeatureIconName()
		{
			return string.Empty;
		}
	}
}

/*
 * Supplies fixed protection values for the EvviVel platform. Each method returns a constant
 * feature name, version name, call count or icon reference, with no lookup.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Hosting
{

	/// <summary>
	/// Registered only when the CAD platform is EvviVel.
	/// </summary>
	[Component, CadDependency(CadPlatform.EvviVel)]
	public sealed class AsuEvviVelProtectionInformation : ICadProtectionInformation
	{
		public string GetFeatureName()
		{
			return "WelterenBIM_ASU FEATURE_KEY_PLACEHOLDER 19";
		}

		public string GetVersionName()
		{
			return "26.0";
		}

		public int GetProtectionCallCount()
		{
			return 1;
		}

		public string GetFeatureIconName()
		{
			return "CwWelterenGate_csd.tx,10";
		}
	}
}

/*
 * Same licence-check contract registered for the BricsCad platform, with its own feature string
 * and version name, two protection calls and an empty icon name.
 */
using Prisarix.Acad;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn;

[Component]
[CadDependency(CadPlatform.BricsCad)]
public sealed class OpsBricsCadProtectionInformation : ICadProtectionInformation
{
	public string GetFeatureName()
	{
		return "PSOPSBC FEATURE_KEY_PLACEHOLDER 19";
	}

	public string GetVersionName()
	{
		return "6.0";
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

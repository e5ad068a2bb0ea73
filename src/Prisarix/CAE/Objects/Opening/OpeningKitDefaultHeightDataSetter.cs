/*
 * Fills in the default mounting height of a new opening kit. The height is taken from the Z
 * coordinate of the kit's main owner node as positioned on its trace.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.CAE.Objects.Opening;
[Component]
public sealed class OpeningKitDefaultHeightDataSetter : IDefaultDataSetterT<AcadOpeningKit>, IDefaultDataSetter
{
	public void SetupObject(AcadOpeningKit objToSetup)
	{
		SetupHeight(objToSetup);
	}

	private static void SetupHeight(AcadOpeningKit objToSetup)
	{
		// When the kit has no owner node, the mounting height keeps whatever value it already had.
		if (TryGetConnectionPointHeight(objToSetup, out double height))
		{
			objToSetup.MountingHeightMm = height;
		}
	}

	private static bool TryGetConnectionPointHeight(AcadObject objToSetup, out double height)
	{
		// Zero is only a placeholder, and callers must check the returned flag before using it.
		height = 0;
		IAcadNode? acadNode = objToSetup.MainAcadNodeOwner;
		if (acadNode is null)
		{
			return false;
		}
		height = AcadTrace.GetPositionOnTrace(acadNode).Z;
		return true;
	}
}

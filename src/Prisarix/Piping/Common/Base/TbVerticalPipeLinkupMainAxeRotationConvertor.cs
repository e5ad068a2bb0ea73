/*
 * When MainAxeRotation is below Double.MinValue / 2, it is filled from TransformMatrix.AlphaAngle,
 * or with 0 if that is also that low, and the linkup is saved.
 */
using System;
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Base;

public static class TbVerticalPipeLinkupMainAxeRotationConvertor
{
	public static void Convert(TbVerticalPipeLinkup linkup)
	{
		if (linkup.MainAxeRotation < Double.MinValue / 2)
		{
			linkup.MainAxeRotation = linkup.TransformMatrix.AlphaAngle;
			if (linkup.MainAxeRotation < Double.MinValue / 2)
			{
				linkup.MainAxeRotation = 0;
			}

			linkup.SaveMe();
		}
	}
}

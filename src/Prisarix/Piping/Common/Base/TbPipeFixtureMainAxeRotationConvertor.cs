/*
 * When a fixture's main-axis rotation is below a fixed threshold, it is reset to the transform's
 * beta angle, or to zero if that is also below the threshold, and then the fixture is saved.
 */
using Prisarix.Acad;
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Base
{
	public static class TbPipeFixtureMainAxeRotationConvertor
	{
		public static void Convert(TbFixtureBase fixture)
		{
			if (!(fixture.MainAxeRotation < -8.988465674311579E+307))
				return;
			fixture.MainAxeRotation = fixture.TransformMatrix.BetaAngle;
			if (fixture.MainAxeRotation < -8.988465674311579E+307)
				fixture.MainAxeRotation = 0.0;
			((AcadObject)fixture).SaveMe();
		}
	}
}

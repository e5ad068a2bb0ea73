/*
 * Declares a service that shows an editor, exposes light curves and looks one up by file name.
 */
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Db.KCC
{
	public interface ILtKccService
	{
		void ShowKccEditor();

		List<LtLightCurve> LightCurves { get; }

		LtLightCurve GetCurveByFileName(string fileName);
	}
}

/*
 * Runs a leakage-current pass starting from every input feeder of each main shell.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.LeakI;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Component]
    public sealed class ElLeakICalculator : IElLeakICalculator
    {
		public void CalculateLeakI([NotNull] List<IFidersShell> mainShells)
		{
			List<ICaeFider> calcFiders = new List<ICaeFider>();
			foreach (IFidersShell shell in mainShells)
			{
				foreach (ICaeFider fider in shell.InputFiders)
				{
					// A new iterator is created for each feeder, but every iterator receives the
					// same calcFiders list instance.
					ElShellLeakIIterator rel = new ElShellLeakIIterator(calcFiders);
					rel.DoPass(fider, null, new List<object>());
				}
			}
		}
	}
}

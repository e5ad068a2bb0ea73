/*
 * Entry point of the short-circuit calculation. It first clears the stored results of the given
 * fiders. Then, for each main shell, it takes the upstream system impedance, sets it on every
 * input fider, and runs a shell iterator from that fider.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Utils;
using Prisarix.Common.Extensions;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.KzCurrent
{
	using CaeFider = Prisarix.CAE.CaeFider;

	/// <summary>
	/// Реализация интерфейса рассчета токов КЗ для проекта
	/// </summary>
	[ComponentAttribute]
	public sealed class ElKzCalculator : IElKzCalculator
	{
		#region Static members

		/// <summary>
		/// The same instance is passed to every iterator, so changes to it affect the next run.
		/// </summary>
		public ElKzParameters KzParameters { get; } = new ElKzParameters();

		public void CalculateKz(IEnumerable<IFidersShell> mainShells, IEnumerable<CaeFider> fiders, bool needSaveChain)
		{
			ClearKzData(fiders);

			foreach (IFidersShell mainShell in mainShells)
			{
				UpperSystemRResult systemRkz = mainShell.GetUpperSystemR();
				// With needSaveChain, an existing chain list is kept or a new one is created.
				// Otherwise a null list is passed, and the iterators record no chain.
				if (needSaveChain)
				{
					systemRkz.Chains = systemRkz.Chains ?? new List<IChainSegment>();
				}
				else
				{
					systemRkz.Chains = null;
				}
				foreach (ICaeFider supplyFider in mainShell.InputFiders)
				{ 
					supplyFider.KzResistUp.Znull = systemRkz.SystemRkzUpFull;
					supplyFider.KzResistUp.Rkz_up = systemRkz.SystemRkzUp;
					supplyFider.KzResistUp.Xkz_up = systemRkz.SystemXkzUp;
					supplyFider.KzResistUp.Rkz_up_0 = systemRkz.SystemRkzUp0;
					supplyFider.KzResistUp.Xkz_up_0 = systemRkz.SystemXkzUp0;
					ElShellKzIterator iterator = new ElShellKzIterator(KzParameters, systemRkz.Chains);
					// Each input fider starts with an empty list of upper items.
					iterator.DoPass(supplyFider, null, new List<object>());
				}
			}
		}

		private void ClearKzData(IEnumerable<CaeFider> fiders)
		{
			foreach (CaeFider fider in fiders)
			{
				fider.CalcResult.KzResult.ClearResistance();
			}
		}

		#endregion Static members
	}
}

/*
 * Sums per-phase leak currents over shells of fiders. DoBefore resets a fider's totals, caches its
 * supply fiders and, for a consumer, runs the group leak pass. DoAfter adds the totals of the
 * cached supply fiders. The shared processed list makes each fider count only once, even when
 * several paths reach it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.LeakI
{
	/// <summary>
	/// Класс обработки оболочки ABC или дерева ABC для вычисления токов утечки
	/// </summary>
	public sealed class ElShellLeakIIterator : ElShellIterator
	{
#region Fields

		/// <summary>
		/// Owned by the caller and also passed to each group iterator, so fiders handled by any
		/// pass are skipped by the others.
		/// </summary>
		private readonly List<ICaeFider> _processedFiders;

#endregion Fields

#region Constructor

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="processedFiders">Фидера, для которых уже посчитаны токов утечек</param>
		public ElShellLeakIIterator(List<ICaeFider> processedFiders)
		{
			_processedFiders = processedFiders;
		}

#endregion Constructor

#region Interface implementation

//_____________________________________________________________________
		protected override void DoBefore(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
		{
			if (_processedFiders.Contains(thisItem))
				return;
			thisItem.CalcResult.LeakIa = 0d;
			thisItem.CalcResult.LeakIb = 0d;
			thisItem.CalcResult.LeakIc = 0d;
			// Cached here because DoAfter sums over this exact list.
			thisItem.SupplyFidersCache = thisItem.GetShellSupplyFiders(true);
			if (thisItem.FiderType == FiderTypeEnum.CONSUMER)
			{
				ElGroupLeakIIterator iterator = new ElGroupLeakIIterator(_processedFiders);
				if (thisItem.FiderGroupNet?.RootItem is CAE.ElGroupNetItem groupNetItem)
					iterator.DoPass(groupNetItem, null, upItems);
			}
		}


		protected override void DoAfter(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
		{
			if (_processedFiders.Contains(thisItem))
				return;
			// The fider is marked only in DoAfter, so its own DoBefore is never skipped before its
			// totals are summed.
			_processedFiders.Add(thisItem);
			double leakIa = 0d;
			double leakIb = 0d;
			double leakIc = 0d;
			foreach (ICaeFider supplyFider in thisItem.SupplyFidersCache)
			{
				leakIa += supplyFider.CalcResult.LeakIa;
				leakIb += supplyFider.CalcResult.LeakIb;
				leakIc += supplyFider.CalcResult.LeakIc;
			}
			IScsPwCalcResult scsElPwCalcResult = thisItem.CalcResult;
			// Adds to, rather than replaces, whatever CalcResult holds after the reset in
			// DoBefore.
			scsElPwCalcResult.LeakIa += leakIa;
			scsElPwCalcResult.LeakIb += leakIb;
			scsElPwCalcResult.LeakIc += leakIc;
			thisItem.CalcResultModify();
		}

#endregion Interface implementation
	}
}

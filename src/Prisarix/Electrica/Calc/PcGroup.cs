/*
 * Group result that calculates each SgSubGroup child for a pole count. It is visible when any
 * EtPowerCalcItem child is visible, and it gathers consumers from all its subgroups.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
	public class PcGroup : PcResult
	{
		public virtual void Calculate(PhaseCountEnum poleCount)
		{
			foreach (var subChild in Children.OfType<SgSubGroup>())
			{
				subChild.Calculate(poleCount);
			}
		}

		public override bool IsVisible => Children.OfType<EtPowerCalcItem>().Any(item => item.IsVisible);

		public IEnumerable<ElConsumerData> GetAllConsumersData()
		{
			return Children.OfType<SgSubGroup>().SelectMany(scope => scope.GetAllConsumersData());
		}
	}
}

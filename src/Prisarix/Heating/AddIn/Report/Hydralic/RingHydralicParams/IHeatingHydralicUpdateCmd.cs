/*
 * Command contract whose additional step builds every document from a read-only collection of
 * calculated heating networks.
 */
using Prisarix.Heating.Nets.Calc;
using Prisarix.Studio.Core;
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams
{
    public interface IHeatingHydralicUpdateCmd : ICommand
    {
        void BuildAllDocuments(IReadOnlyCollection<IHeatingCalcNetwork> calcNetworks);
    }
}

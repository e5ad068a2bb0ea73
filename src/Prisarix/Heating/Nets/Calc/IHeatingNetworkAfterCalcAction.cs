using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Heating.Nets.Calc;

/// <summary> Действие после расчета тепловой сети. </summary>
public interface IHeatingNetworkAfterCalcAction
{
    /// <summary> Выполняет действие.</summary>
    void Action(IAcadNet net, IHeatingCalcNetwork network, ICwCadDocService servicesDocuments, IEngProjectService servicesProject, IAcadWoLinker servicesLinkService);
}

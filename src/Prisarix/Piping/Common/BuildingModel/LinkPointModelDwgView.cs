/*
 * A network node type registered under UGO type id 6511 and labelled as a connection point. It is
 * hidden from the UGO editor and adds no behaviour to AcadNode.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Common.Guard;

namespace Prisarix.Piping.Common.BuildingModel
{
    /// <summary>
    /// Модель точки соединения
    /// </summary>
    [UgoType(id: 6511,
             Text = CadToolwareLocalizationDictionary.ТочкаСоединения,
             Version = Version,
             IsVisibleInUgoEditor = false)]
    public sealed class LinkPointModelDwgView : AcadNode
    {
        /// <summary>
        /// This constant feeds the Version of the UgoType attribute on the class.
        /// </summary>
        public const int Version = 3;

        public LinkPointModelDwgView(IAcadNet net)
            : base(net)
        {
        }
    }
}

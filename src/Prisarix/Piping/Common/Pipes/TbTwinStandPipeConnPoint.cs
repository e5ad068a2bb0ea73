using Prisarix.Acad;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    ///     Точка подключения двухтрубного стояка: a point half-way between the two risers of a
    ///     twin riser that the runs connect to. It is a member of the riser's complex.
    /// </summary>
    [UgoType(6507, Text = PipingCommonLocalizationDictionary.ТочкаПодключения_ДвухтрубныйСтояк_, Version = Version, IsVisibleInUgoEditor = false)]
    public sealed class TbTwinStandPipeConnPoint : AcadNode
    {
        public new const int Version = 1;

        /// <summary>
        /// The symbol the point is drawn with.
        /// </summary>
        public const string UgoName = "HT_TWIN_STAND_PIPE_CONN_POINT";

        public TbTwinStandPipeConnPoint(IAcadNet net) : base(net)
        {
        }
    }
}

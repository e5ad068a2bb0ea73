/*
 * Represents a vertical water meter for 3D setup as a regulation fixture. It is hidden from the
 * UGO editor and uses DbWaterGauge for its empty reference.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.WS;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Fixture;

///<summary> Счетчик для настройки 3D </summary>
[UgoType(6531, Text = PipingCommonLocalizationDictionary.СчетчикВодыДляНастройки3D_Вертикальный_, Version = Version, IsVisibleInUgoEditor = false)]
[NoteTable(Text = PipingDBLocalizationDictionary.СчетчикВоды)]
public sealed class VerticalWaterCouge : TbRegulationFixtureBase, ITbObject
{
    public const int Version = 14;

    #region Constructors

    public VerticalWaterCouge([NotNull] IAcadNet net) : base(net)
    {
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Only this override separates it from Valve; all regulation behaviour comes from
    /// TbRegulationFixtureBase.
    /// </summary>
    protected override IDbObject EmptyDbRef() => DbWaterGauge.EmptyObjRef;

    #endregion
}

/*
 * Represents a valve as a regulation fixture whose empty database reference is
 * DbValve.EmptyObjRef.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.WS;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Fixture;

/// <summary>Задвижка</summary>
[UgoType(6043, Text = PipingDBLocalizationDictionary.ЗапорнаяАрматура, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.ЗапорнаяАрматура)]
public sealed class Valve : TbRegulationFixtureBase, ITbObject
{
    /// <summary>
    /// Matches TbRegulationFixtureBase.Version.
    /// </summary>
    public const int Version = 14;

    #region Constructors

    public Valve([NotNull] IAcadNet net) : base(net)
    {
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Valve, VerticalWaterCouge and VibrationCompensator differ only in this override and their
    /// attributes.
    /// </summary>
    protected override IDbObject EmptyDbRef() => DbValve.EmptyObjRef;

    #endregion
}

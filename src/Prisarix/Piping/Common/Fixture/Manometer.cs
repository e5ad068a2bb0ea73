using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Fixture;

/// <summary> Манометр для УГО </summary>
[UgoType(6044, Text = PipingDBLocalizationDictionary.Манометр, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.Манометр)]
public sealed class Manometer : TbRegulationFixtureBase, ITbObject
{
    /// <summary>
    /// Версия объекта; the same as the other regulation fixtures of the piping nets.
    /// </summary>
    public const int Version = 14;

    #region Constructors

    public Manometer(IAcadNet net) : base(net)
    {
    }

    #endregion

    #region Helper member methods

    /// <summary>
    /// An unbound manometer refers to the empty manometer entry of the catalogue.
    /// </summary>
    protected override IDbObject EmptyDbRef() => DbManometer.EmptyObjRef;

    #endregion
}

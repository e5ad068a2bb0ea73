using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Fixture;

/// <summary> Термометр для УГО </summary>
[UgoType(6045, Text = PipingDBLocalizationDictionary.Термометр, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.Термометр)]
public sealed class Thermometer : TbRegulationFixtureBase, ITbObject
{
    /// <summary>
    /// Версия объекта; the same as the other regulation fixtures of the piping nets.
    /// </summary>
    public const int Version = 14;

    #region Constructors

    public Thermometer(IAcadNet net) : base(net)
    {
    }

    #endregion

    #region Helper member methods

    /// <summary>
    /// An unbound thermometer refers to the empty thermometer entry of the catalogue.
    /// </summary>
    protected override IDbObject EmptyDbRef() => DbThermometer.EmptyObjRef;

    #endregion
}

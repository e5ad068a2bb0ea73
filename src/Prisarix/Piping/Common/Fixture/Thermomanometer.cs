using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Fixture;

/// <summary> Термоманометр для УГО: a gauge of both temperature and pressure on a pipe line. </summary>
[UgoType((int)TbDevices.Thermomanometer, Text = PipingDBLocalizationDictionary.TermoManometer, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.TermoManometer)]
public sealed class Thermomanometer : TbRegulationFixtureBase, ITbObject
{
    /// <summary>
    /// Версия объекта; the same as the other regulation fixtures of the piping nets.
    /// </summary>
    public const int Version = 14;

    #region Constructors

    public Thermomanometer(IAcadNet net) : base(net)
    {
    }

    #endregion

    #region Helper member methods

    /// <summary>
    /// An unbound thermomanometer refers to the empty thermomanometer entry of the catalogue.
    /// </summary>
    protected override IDbObject EmptyDbRef() => DbThermomanometer.EmptyObjRef;

    #endregion
}

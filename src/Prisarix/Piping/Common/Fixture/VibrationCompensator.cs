/*
 * Represents a vibration and noise compensator as a regulation fixture that inherits all its
 * settings from TbRegulationFixtureBase.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Fixture;

/// <summary> Компенсатор виброшумовой для УГО </summary>
[UgoType(6060, Text = PipingDBLocalizationDictionary.КомпенсаторВиброШумовой, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.КомпенсаторВиброШумовой)]
public class VibrationCompensator : TbRegulationFixtureBase, ITbObject
{
    public const int Version = 14;

    #region Constructors

    public VibrationCompensator(IAcadNet net) : base(net)
    {
    }

    #endregion

    #region Helper member methods

    /// <summary>
    /// Its empty database reference is DbVibrationCompensator.EmptyObjRef. Apart from its
    /// attributes and not being sealed, the class matches Valve and VerticalWaterCouge.
    /// </summary>
    protected override IDbObject EmptyDbRef() => DbVibrationCompensator.EmptyObjRef;

    #endregion
}

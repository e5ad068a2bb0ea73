/*
 * Registers a data-less AcadData extension for BimTerritoryAreaContour objects in the OPS
 * application, tagged with a UgoType element id and Version 4. Its constructor only passes the net
 * to the base class.
 */
using Prisarix.CAE.Contours;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Enums;
using Prisarix.Studio;
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.OpsContours.Extensions;

[ObjectExtension(typeof(BimTerritoryAreaContour), ApplicationTypeEnum.OPS)]
[UgoType((int)OpsElementType.FalseAreaInJournalUve, Text = WireCommonLocalizationDictionary.РасчетПутейЭваВер, Version = Version)]
public sealed class OpsBimTerritoryContourExtension : AcadData
{
    public const int Version = 4;

    public OpsBimTerritoryContourExtension(IAcadNet net) : base(net)
    {
    }
}

/*
 * Converts old ElControlCable records into ElWire records, and their ElControlWireMark marks into
 * ElWireMark records of the CONTROL category. Every object in the source table is removed, whether
 * or not it was converted. Existing ElWireMark entries are first indexed by MarkNameMain, and each
 * new mark is added to that index, so cables with the same mark name share one mark. The static
 * DbWireConverterToElWires.ControlsIdCashe maps each old cable id to the new wire id and is reset
 * on every call. The work runs in a synchronous progress shower, between BeginUpdateTypedSources
 * and EndUpdateTypedSources.
 */
using System;
using System.Collections.Generic;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;

/// <summary>
/// Конвертирует контрольный кабель старого формата в элкабами и элпровода
/// </summary>
[Obsolete]
sealed class OldControlWireTableConverter : IDbConverter
{
    public int PriorityLevel => 0;
    public void Convert(IDataTypedSource dataTypedSource)
    {
        // The map is reset before the empty check, so an empty source still leaves a fresh empty
        // map.
        DbWireConverterToElWires.ControlsIdCashe = new Dictionary<int, int>();
        if (dataTypedSource.DataObjects.Count == 0)
            return;

        var wireMarkTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWireMark)];
        var wireTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWire)];
        var exsistMarks = new Dictionary<string, ElWireMark>();

        foreach (var dataObject in wireMarkTable.DataObjects)
        {
            // When two marks have the same name, the first one kept is used and later ones are
            // ignored.
            if (dataObject.Object is ElWireMark elWireMark
                && !exsistMarks.ContainsKey(elWireMark.MarkNameMain))
            {
                exsistMarks.Add(elWireMark.MarkNameMain, elWireMark);
            }
        }

        // The maximum equals the object count, and the value goes up once per object in the
        // finally block, so it reaches the maximum even when objects are skipped.
        var progressShower = ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
        {
            HeaderText = string.Format(
                WireCommonLocalizationDictionary.КонвертированиеКабелей__0_.GetLocalizedString(), dataTypedSource.Text),
            ProgressMaximum = dataTypedSource.DataObjects.Count
        });

        dataTypedSource.DataSource.BeginUpdateTypedSources();

        progressShower.Start((state) =>
        {
            // The loop works on a copy because it removes objects from the source while iterating;
            // the copy keeps removals from changing the sequence being enumerated.
            var allObjects = new List<IDataObject>();
            allObjects.AddRange(dataTypedSource.DataObjects);
            foreach (var dataObject in allObjects)
            {
                state.ProgressText = dataObject.Text;
                try
                {
                    // Objects that are not control cables, and cables without a mark, are skipped,
                    // but the finally block still removes them without creating a replacement.
                    if (dataObject.Object is not ElControlCable controlCable
                        || controlCable.WireMark == null)
                        continue;

                    var cableMark = GetCableMark(ref exsistMarks, controlCable, wireMarkTable);
                    if (cableMark == null)
                        continue;

                    CreateNewWire(cableMark, controlCable, wireTable);
                }
                finally
                {
                    // Runs on continue and on exceptions as well, so every object is removed and
                    // counted exactly once.
                    dataTypedSource.RemoveDataObject(dataObject);
                    state.ProgressValue++;
                }
            }
        });

        dataTypedSource.DataSource.EndUpdateTypedSources();
    }

    private void CreateNewWire(ElWireMark cordMark, ElControlCable controlCable, IDataTypedSource wireTable)
    {
        var newObj = wireTable.AddNewDataObject();
        var wire = newObj.Object as ElWire;
        wire.DbName = controlCable.DbName;
        wire.WireMark = cordMark;
        wire.DbDescription = controlCable.DbDescription;
        wire.IsAutoSpecDescription = true;
        wire.DbCode = controlCable.DbCode;
        wire.Manufacturer = controlCable.Manufacturer;
        wire.ConductorsNumberL = controlCable.CordCount;
        wire.SectionalAreaL = controlCable.CordSection;
        wire.ThreadType = controlCable.ThreadType;
        wire.ThreadCondShape = ElWireShapeEnum.ROUND;
        wire.Diameter = controlCable.Diameter;
        wire.Mass = controlCable.Mass;
        wire.CountPerBox = controlCable.CountPerBox;
        newObj.SaveObject(wire);
        // The object is read back after saving so that the map records the saved wire's id.
        // Dictionary.Add throws if two cables share the same DbId.
        wire = newObj.Object as ElWire;
        if (wire != null)
            DbWireConverterToElWires.ControlsIdCashe.Add(controlCable.DbId, wire.DbId);
    }

    private ElWireMark GetCableMark(ref Dictionary<string, ElWireMark> existMarks, ElControlCable cable, IDataTypedSource markTable)
    {
        // Looks up the old mark by MarkNameMain, which equals its MarkName, against both existing
        // and newly created marks.
        existMarks.TryGetValue(cable.WireMark.MarkNameMain, out var cableMark);
        if (cableMark != null)
            return cableMark;

        var controlWireMark = cable.WireMark;
        cableMark = new ElWireMark
        {
            MarkName = controlWireMark.MarkName,
            WireCategory = DbWireCategory.CONTROL,
            DbDocument = controlWireMark.DbDocument,
            Сomment = controlWireMark.Сomment,
            SpecСomment = controlWireMark.SpecСomment,
            Voltage = controlWireMark.Voltage,
            HigherPermTemp = controlWireMark.HigherPermTemp,
            LowerPermTemp = controlWireMark.LowerPermTemp,
            IsolationMaterial = controlWireMark.IsolationMaterial,
            Material = controlWireMark.Material,
            WireShellFire = controlWireMark.WireShellFire,
            WireArmor = controlWireMark.WireArmor
        };
        var markObj = markTable.AddNewDataObject();
        markObj.SaveObject(cableMark);
        // The mark is read back after saving, and that saved instance is indexed, so later cables
        // with this name reuse it instead of creating a duplicate.
        cableMark = markObj.Object as ElWireMark;
        existMarks.Add(cableMark.MarkNameMain, cableMark);
        return cableMark;
    }
}

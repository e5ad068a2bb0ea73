/*
 * Checks that equipment markings are set and unique across the net. Every ILabeledObject that
 * passes NeedToCheckObject and is also an IAcadObject is looked at in the order GetNodes returns
 * them. Sockets are included only when no consumers are attached to them. A blank marking, or one
 * already taken by an earlier object, yields an error tied to that object, while the first holder
 * of each marking counts as a success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System.Collections.Generic;
using DynamicScsLib = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckObjectMarking : CaeBaseCheck
{
    public ElCheckObjectMarking(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.УникальностьМаркировкиОборудования);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ПроверкаУникальностиМаркировкиОборудования);
    }

    protected override void Check()
    {
        // Holds the markings already accepted, compared with ordinal string equality. For markings
        // A, A, B in that order, the first A and B succeed and the second A is an error.
        var occupiedMarkings = new List<string>();
        var labeledObjectList = AcadNet.GetNodes<ILabeledObject>();
        foreach (var labeledObject in labeledObjectList)
        {
            if (!NeedToCheckObject(labeledObject))
            {
                continue;
            }

            if (labeledObject is IAcadObject labeledAcadObject)
            {
                // Sockets with attached consumers are skipped entirely and are not counted.
                if (labeledObject is ElSocket && (labeledObject as ElSocket)?.GetAttachedConsumers()
                        .Count == 0 ||
                    labeledObject is not ElSocket)
                {
                    if (string.IsNullOrEmpty(labeledObject.Marking))
                    {
                        var err = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.НеЗаданаПозиция_маркировкаДляОбъекта__0__), labeledAcadObject.TitleName));
                        err.AddErrorObj(labeledAcadObject);
                        ErrorList.Add(err);
                        CountErrorObject++;
                    }
                    else if (occupiedMarkings.Contains(labeledObject.Marking))
                    {
                        var err = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.Позиция_маркировкаДляОбъекта__0__УжеИспользована), labeledObject.Marking));
                        err.AddErrorObj(labeledAcadObject);
                        ErrorList.Add(err);
                        CountErrorObject++;
                    }
                    else
                    {
                        occupiedMarkings.Add(labeledObject.Marking);
                        CountSuccObject++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false for ElFider, ElDbCase, ScsTrace, ElCasePoint and ElSwitchSection, so these
    /// stay out of both counters; every other labeled object is checked.
    /// </summary>
    private bool NeedToCheckObject(ILabeledObject schemaObject)
    {
        return schemaObject is ElFider
            ? false
            : !(schemaObject is ElDbCase || schemaObject is ScsTrace || schemaObject is ElCasePoint ||
                schemaObject is ElSwitchSection);
    }
}

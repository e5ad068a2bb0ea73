/*
 * Selects the parent objects of canals whose catalogue entry carries the chosen mount system name,
 * using the same canal filter as ScsCanalSelection. Only SelectItems is added; the dialog, loading
 * and property grid call come from the base class.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.Core.Localization;

namespace Prisarix.ObjectLib.Core.Module.SelectionItems;

/// <summary>
///     Класс представляет собой вызов трассы с одинаковым каналом.
/// </summary>
[ComponentAttribute]
public sealed class ScsSameCanalSelectionItem : ScsCanalItemSelection
{
    #region Constructors (1)

    /// <summary>
    ///     Создает класс.
    /// </summary>
    public ScsSameCanalSelectionItem(IScsCableCanalService2 cableCanalService2, IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack,
        ICursor cursor) : base(ObjectLibCoreLocalizationDictionary.ВыборТрассСОдинаковымКаналом.GetLocalizedString(), cableCanalService2, propertyGridService, netFactory, dialogStack, cursor)
    {
    }

    #endregion Constructors

    #region Methods (1)

    protected override List<GlobalId> SelectItems(IAcadNet net, string configurationName)
    {
        var ids = new List<GlobalId>();
        foreach (var node in net.Nodes)
        {
            if (node is not ScsCanal canal || canal.Db == null || canal.Db.DbName != configurationName)
            {
                continue;
            }

            // Matching canals without a parent add nothing. No duplicate check is made, so a
            // parent holding three matching canals puts its id into the list three times before it
            // reaches the property grid.
            if (canal.ParentObject is {} parent)
            {
                ids.Add(parent.AcId);
            }
        }

        return ids;
    }

    #endregion
}

/*
 * Selects every canal in the drawing whose catalogue entry carries the chosen mount system name
 * and shows those canals themselves. Only SelectItems is added here; the dialog, net loading and
 * property grid call all come from the base class.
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
///     Класс представляет собой вызов канала.
/// </summary>
[ComponentAttribute]
public sealed class ScsCanalSelection : ScsCanalItemSelection
{
    #region Constructors (1)

    /// <summary>
    ///     Создает класс.
    /// </summary>
    /// <param name="cableCanalService2"></param>
    /// <param name="propertyGridService"></param>
    /// <param name="netFactory"></param>
    /// <param name="dialogStack"></param>
    /// <param name="cursor"></param>
    public ScsCanalSelection(IScsCableCanalService2 cableCanalService2, IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack,
        ICursor cursor) : base(ObjectLibCoreLocalizationDictionary.ВыборКаналов.GetLocalizedString(),
        cableCanalService2, propertyGridService, netFactory, dialogStack, cursor)
    {
    }

    #endregion Constructors

    #region Methods (1)

    protected override List<GlobalId> SelectItems(IAcadNet net, string configurationName)
    {
        var ids = new List<GlobalId>();
        // Every node of the loaded net is checked: nodes that are not an ScsCanal, canals with no
        // catalogue entry and canals whose DbName differs are skipped. String != compares
        // ordinally and case-sensitively, so a name differing only in case does not match.
        foreach (var node in net.Nodes)
        {
            if (node is not ScsCanal canal || canal.Db == null || canal.Db.DbName != configurationName)
            {
                continue;
            }

            // Each matching canal adds its own id once, so three matching canals give three ids.
            ids.Add(canal.AcId);
        }

        return ids;
    }

    #endregion
}

/*
 * Territory variant of the specification document. It inherits all schema, config and filter
 * handling, and changes only the document attributes and the updater used by Update.
 */
#region using

using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

#endregion

namespace Prisarix.CAE;

/// <summary>
///   Документ <strong>Спецификация (по территориям)</strong>
/// </summary>
[DocumentAttribute(
Name = "Спецификация (по территориям)",
Text = CaeProjectLocalizationDictionary.СпецификацияОборудованияИзделийМатериалов,
Category = StudioCoreLocalizationDictionary.Отчеты,
Icon = Images.Specification,
IconSmall = Images.Specification16,
Description = CaeProjectLocalizationDictionary.СпецификацияОборудования_,
FileName = "TerritorySpecification.xml",
FileExt = new[] { "xml" },
DefaultFolder = PlatformLocalizationDictionary.Отчеты,
Serializer = typeof(DocReportSerializer<TerritorySpecification>),
Creator = typeof(DocReportCreator<TerritorySpecification>),
ViewTypes = new[] { typeof(Report.DocReportView) },
IsAutoLoad = true,
Application = new[] { ApplicationTypeEnum.CwPlatform, ApplicationTypeEnum.CadToolWare, ApplicationTypeEnum.CwStudio },
DefaultDocumentApplications = new[] { ApplicationTypeEnum.CwPlatform, ApplicationTypeEnum.CadToolWare, ApplicationTypeEnum.CwStudio },
DefaultOrder = 210)]
public sealed class TerritorySpecification : Specification
{
    /// <summary>
    /// Обновление спецификации
    /// </summary>
    public override void Update()
    {
        // Resolved on each call. Only the updater interface differs from the base Update.
        CwPlatform.ResolveNotNull<ITerritorySpecificationUpdater>().UpdateSpecification(this);
    }
}

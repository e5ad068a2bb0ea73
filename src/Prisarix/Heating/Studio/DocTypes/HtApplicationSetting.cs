/*
 * An application setting in the CAE settings package that holds a calculation report template,
 * edited with CaeReportTemplateEditor.
 */
namespace Prisarix.Heating.Studio.DocTypes
{
    using Prisarix.Studio.Attributes;
    using Prisarix.CAE.Report._Common;
    using Prisarix.CAE.Project;

    [AppSetting(Name = "Водоснабжение и водоотведение", Package = CaeAppSettingPackageConst.Package)]
    public class HtApplicationSetting
    {
        /// <summary>
        /// Starts as a new model, so a newly created setting is never null.
        /// </summary>
        [AppSettingField(Editor = typeof(CaeReportTemplateEditor))]
        public ReportTemplateModel CalculationReportTemplate { get; set; } = new();
    }
}

/*
 * Creates a plan document in the active project and opens it. The template path goes to the
 * template service first, and only then is the document created from the registered plan type. The
 * document is saved under the project directory, added to the project, opened, and given its two
 * scales.
 */
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System.IO;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Services;

/// <inheritdoc />
[Component]
internal sealed class PlanCreator : IPlanCreator
{
    /// <summary>
    /// Сервис получения данных проекта
    /// </summary>
    private readonly IProjectDataService _projectDataService;

    /// <summary>
    /// Сервис управления файлами шаблонов
    /// </summary>
    private readonly IPlanTemplateService _planTemplateService;


    /// <summary>
    /// Создает новый экземпляр класса <see cref="PlanCreator"/>
    /// </summary>
    public PlanCreator(
        IProjectDataService projectDataService,
        IPlanTemplateService planTemplateService)
    {
        Guard.ThrowIf.Argument.IsNull(planTemplateService);
        Guard.ThrowIf.Argument.IsNull(projectDataService);

        _projectDataService = projectDataService;
        _planTemplateService = planTemplateService;
    }

    /// <inheritdoc />
    public IDocument CreatePlan(
        string planName,
        string planTemplate,
        double acadScale,
        double paperScale)
    {
        Guard.ThrowIf.Argument.IsNull(planTemplate);
        Guard.ThrowIf.Argument.IsNull(planName);

        var templatePath = planTemplate;

        // An empty template is passed on unchanged because Path.GetFullPath throws on an empty
        // string; any other value is made absolute.
        if (!planTemplate.IsEmpty())
        {
            templatePath = Path.GetFullPath(planTemplate);
        }

        _planTemplateService.SetPlanTemplate(templatePath);

        var planExtension = _projectDataService.GetPlanExtension();
        var project = _projectDataService.GetActiveProject();
        var projectDirectory = _projectDataService.GetProjectDirectory();

        // The dot is added here, so the extension is expected without one; for example, directory
        // "C:\Proj", name "Floor1" and extension "ext" give "C:\Proj\Floor1.ext".
        var planPath = PathCombiner.Combine(projectDirectory, $"{planName}.{planExtension}");

        var item = _projectDataService.GetPlanType().Create();
        // The guard stops here if the plan type's Create returns something that is not an
        // IDocument.
        var document = item as IDocument;
        Guard.ThrowIf.Variable.IsNull(document);

        document.Text = planName;
        // The file is written before the document joins the project, and the project is then saved
        // so that it records the new child.
        document.SaveAs(planPath);

        project.Children.Add(document);
        project.Save();

        document.OpenView();

        // The scales are applied only after OpenView, through the document's Object seen as an
        // IPlan; the guard throws if it is not one.
        var plan = document.Object as IPlan;
        Guard.ThrowIf.Variable.IsNull(plan);

        plan.AcadScale = acadScale;
        plan.PaperScale = paperScale;

        return document;
    }
}

using Prisarix.ASU.Assistant;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.Utils;
using Prisarix.ASU.ProjectEditor.Checks;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Прогоняет включённые проверки проекта. Проверки без сбоев опускаются. Для каждой проверки
/// отдаётся не больше <see cref="MaxMessages"/> сообщений, но полное число сбоев.
/// </summary>
public static class RunChecksTool
{
    /// <summary>
    /// Сколько сообщений отдаётся на одну проверку. Самих сбоев может быть больше.
    /// </summary>
    public const int MaxMessages = 10;

    /// <summary>Прогоняет проверки проекта.</summary>
    public static RunChecksResult Run(AssistantContext context, IProjectCheckSettings settings, Core.ProjectModel.Cables.CableRoutes routes)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(settings);

        // Faults are found over the model together with the cable routes, so checks that need
        // routes see them.
        IFaultFinder finder = AsuChecks.Over(CheckedProject.Of(context.Model, routes), null);
        ImmutableArray<CheckView>.Builder groups = ImmutableArray.CreateBuilder<CheckView>();

        foreach (ProjectCheckGroup group in AsuChecks.Groups)
        {
            // Only checks switched on in the settings run; their order follows the groups.
            foreach (ProjectCheck check in group.Checks.Where(check => settings.IsOn(check.Id)))
            {
                ImmutableArray<ProjectFault> faults = finder.Find(check);

                // Checks that find nothing leave no entry, so an empty result means no faults
                // among enabled checks.
                if (!faults.IsEmpty)
                {
                    groups.Add(new CheckView(
                        group.Title,
                        check.Title,
                        faults.Length,
                        faults.Take(MaxMessages).Select(fault => fault.Message).ToImmutableArray()));
                }
            }
        }

        return new RunChecksResult(groups.ToImmutable());
    }
}

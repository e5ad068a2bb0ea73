/*
 * Hides the joint form and shows the given nodes on the plan in the color configured for incorrect
 * objects, using red when that setting is None.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
///     Класс для показа фиттингов на плане
/// </summary>
public sealed class ShowJointOnPlanHelper {
    private readonly JointForm               _jointForm;
    private readonly ISettingsService        _settingsService;
    private readonly ICadShowOnPlanService _cadShowOnPlanService;

    /// <summary>
    ///     Создает помощник для показа фиттингов на плане
    /// </summary>
    public ShowJointOnPlanHelper(JointForm jointForm, ISettingsService settingsService, ICadShowOnPlanService cadShowOnPlanService) {
        Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
        Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
        Guard.ThrowIf.Argument.IsNull(jointForm, nameof(jointForm));
        _jointForm = jointForm;
        _settingsService = settingsService;
        _cadShowOnPlanService = cadShowOnPlanService;
    }

    /// <summary>
    ///     Показывает фиттинги на плане
    /// </summary>
    public void ShowObjectsOnPlan(IEnumerable<IAcadNode> acadNodes) {
        // The form is hidden before the objects are shown, and the helper never shows it again.
        _jointForm.Hide();
        CwColor color = _settingsService.GetColor(ColorTypes.Incorrectly);
        // None means no color is configured, so red is used instead.
        if (color == CwColor.None) {
            color = CwColors.Red;
        }

        // Each call passes new settings in which only Color is set.
        _cadShowOnPlanService.ShowObjects(acadNodes, new ShowObjectSettings { Color = color });
    }
}

/*
 * Supplies the plan commands with their user interaction: point and angle picks through the scaled
 * selection service, a level choice through the level picker, an information message box, and
 * localized prompt and error text. Picks that do not end in Done give null, so callers can treat
 * them as cancelled. Level labels include the building whenever a project model is loaded. Every
 * dependency is fixed at construction and no other state is kept, so the methods can be called in
 * any order.
 */
using Prisarix.Acad;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Immutable;
using System.Linq;
using static System.Math;
using static Prisarix.Acad.ErrCode;
using static Prisarix.ASU.AddIn.Localization.AsuAddinLocalizationDictionary;
using static Prisarix.ObjectLib.Spatial.Cad.Commands.PlanText;
namespace Prisarix.ASU.AddIn.Plans;
[Component]
public sealed class AsuPlanPrompts : IPlanPrompts
{
    private readonly IScaledSelectionService _selection;

    private readonly ILevelPicker _levels;

    private readonly IAsuProjectModelService _models;

    private readonly IMessageBox _messageBox;

    public AsuPlanPrompts(
        IScaledSelectionService selection,
        ILevelPicker levels,
        IAsuProjectModelService models,
        IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(selection);
        Guard.ThrowIf.Argument.IsNull(levels);
        Guard.ThrowIf.Argument.IsNull(models);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        _selection = selection;
        _levels = levels;
        _models = models;
        _messageBox = messageBox;
    }

    /// <summary>
    /// Asks for a base point, then for an angle measured from it, and turns the angle from radians
    /// to degrees, so PI/2 becomes 90. A NoChanged angle answer keeps the point with rotation 0,
    /// while any other non-Done result drops the whole pose.
    /// </summary>
    public PlanPose? AskPose(string pointPrompt, string anglePrompt)
    {
        Guard.ThrowIf.Argument.IsNull(pointPrompt);
        Guard.ThrowIf.Argument.IsNull(anglePrompt);
        Point3d point = default;
        if (_selection.SelectUserPoint(out point, pointPrompt) is not Done)
            return null;
        switch (_selection.SelectAngle(point, out var angle, anglePrompt))
        {
            case Done:
                return new PlanPose(point.X, point.Y, angle * 180d / PI);
            case NoChanged:
                return new PlanPose(point.X, point.Y, 0);
            default:
                return null;
        }
    }

    /// <summary>
    /// Wraps each level with its display label, keeping input order: the label includes the
    /// building when a model is loaded and is plain otherwise. nextElevation is passed to the
    /// picker unchanged.
    /// </summary>
    public LevelChoice? ChooseLevel(
        ImmutableArray<DbSpatialLevel> levels,
        double nextElevation)
    {
        var model = _models.Model();
        var options = levels.Select(
            level => new LevelOption(
                level,
                model is null
                    ? LevelText.Of(level)
                    : LevelText.WithBuilding(model, level)));
        return _levels.Pick(options.ToImmutableArray(), nextElevation);
    }

    public void Tell(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        _messageBox.Show(
            message,
            LocalizationManagerExtension.GetLocalizedString(План),
            MessageBoxButton.Ok,
            MessageBoxImage.Information);
    }

    /// <summary>
    /// Maps each PlanText case to its localized string; a value outside the listed cases throws
    /// ArgumentOutOfRangeException instead of returning empty text.
    /// </summary>
    public string Text(PlanText text) => text switch
    {
        BasePoint => LocalizationManagerExtension.GetLocalizedString(УкажитеБазовуюТочкуПлана),
        AxisDirection => LocalizationManagerExtension.GetLocalizedString(УкажитеОсьXУровня),
        NotProjectSheet => LocalizationManagerExtension.GetLocalizedString(ЛистНеВПроекте),
        NotPlan => LocalizationManagerExtension.GetLocalizedString(ЛистНеПлан),
        NoPlanOfLevel => LocalizationManagerExtension.GetLocalizedString(УУровняНетПлана),
        RoomInside => LocalizationManagerExtension.GetLocalizedString(УкажитеТочкуВнутриПомещения),
        NoRoomContour => LocalizationManagerExtension.GetLocalizedString(НетКонтураПомещения),
        NoRoomDrawn => LocalizationManagerExtension.GetLocalizedString(КонтурНеОбразуетПомещения),
        PointNotInRoom => LocalizationManagerExtension.GetLocalizedString(ТочкаНеВПомещении),
        NoRoomsOnLevel => LocalizationManagerExtension.GetLocalizedString(НаУровнеНетПомещений),
        _ => throw new ArgumentOutOfRangeException(nameof(text), text, null)
    };

    /// <summary>
    /// Only X and Y of the picked point are kept; Z is dropped.
    /// </summary>
    public PlanPoint? AskPoint(string prompt)
    {
        Guard.ThrowIf.Argument.IsNull(prompt);
        Point3d point = default;
        if (_selection.SelectUserPoint(out point, prompt) is not Done)
            return null;
        return new PlanPoint(point.X, point.Y);
    }

    public string RoomPoint(int count) =>
        string.Format(
            LocalizationManagerExtension.GetLocalizedString(УкажитеПомещение_0),
            count);

    /// <summary>
    /// A single device uses the format that takes only the label. Otherwise the format takes label,
    /// number and count, so number 2 and count 5 fill the second and third placeholders.
    /// </summary>
    public string DevicePoint(string label, int number, int count)
    {
        Guard.ThrowIf.Argument.IsNull(label);
        return count == 1
            ? string.Format(LocalizationManagerExtension.GetLocalizedString(УкажитеТочкуУстановки_0), label)
            : string.Format(
                LocalizationManagerExtension.GetLocalizedString(УкажитеТочкуУстановки_0_1Из_2),
                label,
                number,
                count);
    }
}

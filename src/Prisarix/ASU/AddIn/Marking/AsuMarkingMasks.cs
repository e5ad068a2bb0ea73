/*
 * Registers each marking category with the markable service at construction, loads its fields, and
 * keeps a snapshot of every category's mask and auto-marking flag. Load binds a project path and
 * calls LoadDefaultSettingsToProject, falling back to the service's Load when that throws an I/O
 * or access error, then re-reads the masks. Apply writes a profile's masks straight into the
 * service's per-category info. Commit re-reads the masks, raises Changed only when the snapshot
 * differs, and saves if a project path was bound. Profiles come from an XML file under the program
 * installation's Settings folder, with read errors passed to the exception logger.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.Markable;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Marking;

/// <summary>
/// Маски категорий маркировки проекта, открытого в САПР: категории регистрируются в
/// <see cref="ICaeMarkableService"/>, маски читаются и сохраняются в проекте, об их изменении
/// сообщает <see cref="Changed"/>.
/// </summary>
[Component]
public sealed class AsuMarkingMasks : IAsuMarkingMasks
{
    private const string SettingsFolder = "Settings";
    private const string ProfilesFileName = "AsuMarkingProfiles.xml";

    private readonly ICaeMarkableService _markable;
    private readonly IDirectories _directories;
    /// <summary>
    /// Last snapshot, in MarkingCategories.All order; Take compares against it to decide whether
    /// Changed fires.
    /// </summary>
    private ImmutableArray<CategoryMask> _taken;
    /// <summary>
    /// Null until Load; while null, Commit re-reads but saves nothing.
    /// </summary>
    private string? _projectPath;


    public AsuMarkingMasks(ICaeMarkableService markable, IDirectories directories)
    {
        Guard.ThrowIf.Argument.IsNull(markable);
        Guard.ThrowIf.Argument.IsNull(directories);

        _markable = markable;
        _directories = directories;

        // Registration has to come before LoadMarkableFields and the first OnTab, since Info
        // throws for a category the service has no info for.
        foreach (var category in MarkingCategories.All)
        {
            markable.AddMarkableType(
                category.FieldsType,
                category.Title,
                category.DefaultMask,
                category.Variant);
        }

        markable.LoadMarkableFields();

        _taken = OnTab();
        Masks = MasksOnTab();
    }


    public MarkingMasks Masks { get; private set; }

    public event EventHandler? Changed;

    public ImmutableArray<MarkingProfile> Profiles()
    {
        return MarkingProfile.Read(
            OS.PathCombiner.Combine(_directories.ProgramInstallation, SettingsFolder, ProfilesFileName),
            ExceptionLogger.Log);
    }

    public void Load(string projectPath)
    {
        Guard.ThrowIf.Argument.IsNull(projectPath);

        _projectPath = projectPath;

        // Only IOException and UnauthorizedAccessException switch to loading the project; any
        // other exception propagates with the path already bound.
        try
        {
            _markable.LoadDefaultSettingsToProject(projectPath);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _markable.Load(projectPath);
        }

        Take();
    }

    public void Apply(MarkingProfile profile)
    {
        Guard.ThrowIf.Argument.IsNull(profile);

        // Apply writes into the live info objects only; Masks and _taken stay stale and Changed is
        // not raised until a later Take.
        foreach (var category in MarkingCategories.All)
        {
            var info = Info(category);
            var mask = profile.MaskOf(category);

            info.Mask = mask.Mask;
            info.IsDoAutoMarking = mask.IsAutomatic;
        }
    }

    public void Commit()
    {
        Take();

        if (_projectPath is not null)
            _markable.Save(_projectPath);
    }


    /// <summary>
    /// Перечитать маски и сообщить, если они изменились.
    /// </summary>
    private void Take()
    {
        var taken = OnTab();

        // Compares record structs pairwise by value; e.g. one category's mask going from "A" to
        // "B" makes the sequences differ.
        if (taken.SequenceEqual(_taken))
            return;

        _taken = taken;
        Masks = MasksOnTab();

        Changed?.Invoke(this, EventArgs.Empty);
    }


    private ImmutableArray<CategoryMask> OnTab()
    {
        return MarkingCategories.All
            .Select(Info)
            .Select(info => new CategoryMask(info.Mask, info.IsDoAutoMarking))
            .ToImmutableArray();
    }

    private MarkingMasks MasksOnTab()
    {
        return MarkingMasks.Of(
            category => Info(category).Mask,
            category => Info(category).IsDoAutoMarking);
    }

    private MarkableInfo Info(MarkingCategory category)
    {
        var info = _markable.GetInfo(category.FieldsType, category.Variant);
        // Throws when the service returns null, i.e. the category was not registered.
        Guard.ThrowIf.Variable.IsNull(info);

        return info;
    }
}

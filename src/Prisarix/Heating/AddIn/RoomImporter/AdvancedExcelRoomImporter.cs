/*
 * Adapts the shared advanced Excel importer to heating rooms. It points to a room-import config
 * template under the program installation directory, and it creates a RoomImportProfile over the
 * room records given at construction. ShowResult does nothing. CancelImport and every
 * conflict-handling override throw NotSupportedException, so only the profile-driven import path
 * works with this importer. Any caller reaching those members gets the exception.
 */
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Heating.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.Heating.AddIn.RoomImporter;

/// <summary>
/// Позволяет использовать полный пользовательский интерфейс для загрузки данных в Project.Studio из Excel-файла.
/// </summary>
public sealed class AdvancedExcelRoomImporter : AdvancedExcelImporter
{
    /// <summary>
    /// Used only to find the installation directory for the config template path.
    /// </summary>
    private readonly IDirectories _directories;
    /// <summary>
    /// Passed to every profile this importer creates.
    /// </summary>
    private readonly IReadOnlyList<HeatingRoomRecord> _heatingRoomRecords;

    /// <summary>
    /// Инициализирует экземпляр <see cref="AdvancedExcelRoomImporter"/> значениями по умолчанию.
    /// </summary>
    /// <param name="directories">Директории для выбора.</param>
    /// <param name="itemType">Тип объекта из Project.Studio.</param>
    /// <param name="heatingRoomRecords">Записи помещений для импорта.</param>
    public AdvancedExcelRoomImporter(
        IDirectories directories,
        IItemType itemType,
        IReadOnlyList<HeatingRoomRecord> heatingRoomRecords)
        : base(itemType)
    {
        // Both arguments are checked before any field is set, so a failed construction leaves no
        // partly set object.
        Guard.ThrowIf.Argument.IsNull(heatingRoomRecords);
        Guard.ThrowIf.Argument.IsNull(directories);
        _directories = directories;
        _heatingRoomRecords = heatingRoomRecords;
    }

    /// <inheritdoc />
    protected override string ConfigTemplatePath
        => PathCombiner.Combine(_directories.ProgramInstallation, @"Report\RoomImport", "RoomImportTemplate.config");

    /// <inheritdoc />
    public override ImportProfileBase CreateImportProfile()
    {
        // Each call creates a new profile, and each profile shares this importer and the same
        // record list.
        return new RoomImportProfile(ItemType, this, _heatingRoomRecords);
    }

    /// <inheritdoc />
    protected override void ShowResult()
    {
    }

    /// <inheritdoc />
    public override void CancelImport(IItemComposite itemComposite)
    {
        // Cancelling an import always throws.
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    protected internal override void RemoveConflictedFields(
        IEnumerable<IItem> objects,
        string conflictedField)
    {
        // No conflict handling is available: this member and the ones below always throw.
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    protected internal override void SaveCurrentFieldsValues(
        IEnumerable<ImportedObject> importedDataObjects,
        string fieldName)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    protected internal override void ResolveConflictedFieldForMultipleObject(
        IEnumerable<IItemObject> objList,
        PropertyDescriptor property,
        bool useNewValue)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    protected internal override void RemoveConflictedField(
        IItemObject o,
        string conflictedField)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    protected internal override void ResolveConflictedField(
        IItemObject dataObj,
        IItemProperty itemProperty,
        bool useNewValue)
    {
        throw new NotSupportedException();
    }
}

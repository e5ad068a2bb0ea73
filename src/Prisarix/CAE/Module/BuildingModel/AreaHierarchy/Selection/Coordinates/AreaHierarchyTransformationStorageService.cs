/*
 * Keeps one in-memory list of insert-area matrices and saves it as AreaHierarchyMatrices.xml
 * beside the first project in the workspace. Each matrix is tagged with the kind and id of the
 * node it belongs to. LoadData replaces the list from disk. GetMatrices, SelectMatrix and
 * SetLastUsed filter the list by a key built from the node, and the last two write it back. With
 * no project or no existing directory nothing is read or saved, and the list lives only in memory.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Project;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;

/// <summary>
/// Хранит в Solution-Settings список матриц Узлов и дает мастеру выбрать матрицу для вставляемой области.
/// </summary>
[Component]
public sealed class AreaHierarchyTransformationStorageService : IAreaHierarchyTransformationStorageService
{
    private readonly IDialogStack _dialogStack;
    /// <summary>
    /// Shared by every node; entries are told apart only by RootKind and RootKey.
    /// </summary>
    private readonly List<AreaHierarchyInsertAreaMatrix> _projectMatrices = new List<AreaHierarchyInsertAreaMatrix>();

    public AreaHierarchyTransformationStorageService(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _dialogStack = dialogStack;
    }

    /// <summary>
    /// Null when the workspace has no projects or the first project's directory does not exist;
    /// LoadData and SaveData then skip file access.
    /// </summary>
    private static string SettingsFullPath
    {
        get
        {
            var workspace = CaeAddin.Studio.Workspace;
            if (workspace.Projects.Count == 0)
                return null;
            var solutionDirectory = Path.GetDirectoryName(((IPersistent)workspace.Projects[0]).Path);
            return solutionDirectory is not null && Directory.Exists(solutionDirectory)
                ? Path.Combine(solutionDirectory, "AreaHierarchyMatrices.xml")
                : null;
        }
    }

    public void LoadData()
    {
        // Cleared first so repeated loads do not duplicate entries; with no path the list ends up
        // empty.
        _projectMatrices.Clear();
        var path = SettingsFullPath;
        if (path is not null)
            _projectMatrices.AddRange(TableFile.Open<AreaHierarchyInsertAreaMatrix>(path));
    }

    public IReadOnlyList<AreaHierarchyInsertAreaMatrix> GetMatrices(AreaHierarchyNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        // EmptyMatrix is always first, so a node of an unknown type still gets a one-element list.
        var result = new List<AreaHierarchyInsertAreaMatrix>
        {
            AreaHierarchyInsertAreaMatrix.EmptyMatrix
        };
        if (TryCreateRootKey(node, out var key))
            result.AddRange(GetStoredMatrices(key));
        return result;
    }

    public AreaHierarchyInsertAreaMatrix SelectMatrix(AreaHierarchyNode node, string defaultName)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(defaultName, nameof(defaultName));

        // A node with no key gets null and no editor is shown.
        if (!TryCreateRootKey(node, out var key))
            return null;

        using var editor = new CollectionEditorForm();
        // Created items go into the shared list at once, so the removal after the dialog is what
        // drops those the user deleted.
        editor.ItemCreator = () => CreateMatrixItem(key, defaultName);
        editor.ItemCopier = item => CopyMatrixItem(key, defaultName, item);
        editor.Items = GetStoredMatrices(key).Select(matrix => new AreaHierarchyInsertAreaMatrixItem(matrix)).ToList();

        editor.ShowDialogOnOwner(_dialogStack);

        var remainingMatrices = editor.Items.OfType<AreaHierarchyInsertAreaMatrixItem>().Select(item => item.Matrix).ToList();
        // Only this key's matrices are pruned; matrices of other nodes stay as they are.
        _projectMatrices.RemoveAll(matrix => Matches(matrix, key) && !remainingMatrices.Contains(matrix));
        // The file is saved after every dialog, whether or not anything changed.
        SaveData();

        // The selection is an ObjectTypeDescriptor wrapping the item; no selection or a different
        // object type yields null.
        return ((editor.SelectedObject as ObjectTypeDescriptor)?.Object as AreaHierarchyInsertAreaMatrixItem)?.Matrix;
    }

    public void SetLastUsed(AreaHierarchyNode node, AreaHierarchyInsertAreaMatrix matrix)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));

        if (!TryCreateRootKey(node, out var key))
            return;
        var changed = false;
        foreach (var storedMatrix in GetStoredMatrices(key))
        {
            // Reference identity is used, so only that exact stored instance is marked; if the
            // matrix is not stored under this key, every flag becomes false.
            var isLastUsed = ReferenceEquals(storedMatrix, matrix);
            if (storedMatrix.LastUsed != isLastUsed)
            {
                storedMatrix.LastUsed = isLastUsed;
                changed = true;
            }
        }

        if (changed)
            SaveData();
    }

    private void SaveData()
    {
        var path = SettingsFullPath;
        if (path is not null)
            TableFile.Save(_projectMatrices, path);
    }

    private IEnumerable<AreaHierarchyInsertAreaMatrix> GetStoredMatrices(RootKey key)
        => _projectMatrices.Where(matrix => Matches(matrix, key));

    /// <summary>
    /// Kind and value must both match, so a zone "A" and a territory "A" keep separate lists.
    /// </summary>
    private static bool Matches(AreaHierarchyInsertAreaMatrix matrix, RootKey key)
        => matrix.RootKind == key.Kind && matrix.RootKey == key.Value;

    private AreaHierarchyInsertAreaMatrixItem CreateMatrixItem(RootKey key, string name)
    {
        var matrix = new AreaHierarchyInsertAreaMatrix(key.Kind, key.Value, name);
        _projectMatrices.Add(matrix);
        return new AreaHierarchyInsertAreaMatrixItem(matrix);
    }

    private IItem CopyMatrixItem(RootKey key, string name, IItem item)
    {
        var sourceMatrix = ((AreaHierarchyInsertAreaMatrixItem)item).Matrix;
        // The copy is built under the current node's key and then takes the source's name and
        // placement values.
        var newItem = CreateMatrixItem(key, name);
        newItem.Matrix.Name = sourceMatrix.Name;
        newItem.Matrix.X = sourceMatrix.X;
        newItem.Matrix.Y = sourceMatrix.Y;
        newItem.Matrix.Z = sourceMatrix.Z;
        newItem.Matrix.RotationAngle = sourceMatrix.RotationAngle;
        return newItem;
    }

    private static bool TryCreateRootKey(AreaHierarchyNode node, out RootKey key)
    {
        switch (node)
        {
            case TerritoryNode territory:
                key = new RootKey("Territory", territory.Id);
                return true;
            case ZoneNode zone:
                key = new RootKey("Zone", zone.Id);
                return true;
            case BuildingNode building:
                key = new RootKey("Building", building.Id.ToString(CultureInfo.InvariantCulture));
                return true;
            case FloorNode floor:
                // A floor key joins building id and number, for example building 12, floor 3 gives
                // "12:3"; invariant culture keeps saved keys independent of the current culture.
                key = new RootKey("Floor", floor.Id.BuildingId.ToString(CultureInfo.InvariantCulture) + ":" + floor.Id.Number.ToString(CultureInfo.InvariantCulture));
                return true;
            default:
                key = default;
                return false;
        }
    }

    /// <summary>
    /// A record struct, so keys compare by Kind and Value.
    /// </summary>
    private readonly record struct RootKey(string Kind, string Value);
}

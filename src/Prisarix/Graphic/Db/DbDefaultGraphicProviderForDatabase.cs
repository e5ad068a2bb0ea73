/*
 * Fills empty DbGraphic fields in every table of a destination source from a default-graphic
 * source. For each destination table, the default table of the same type is looked up. A strategy
 * from the provider picks a default row for each object. Each empty field then receives that row's
 * graphic, exported through IDataBaseExporter. Exports are cached per default graphic object for
 * the instance's lifetime, so a graphic shared by many objects is exported once.
 */
using Prisarix.Utils;
using Prisarix.Data;
using System.Linq;

namespace Prisarix.Graphic.Db;

public sealed class DbDefaultGraphicProviderForDatabase : IDbDefaultGraphicProviderForDatabase
{
    #region  Изменчивое состояние

    /// <summary>
    /// Only non-null exports are stored, so an export that returned null is attempted again on the
    /// next use.
    /// </summary>
    [BelongsTo(" Назначается и изменяется объектом")]
    private readonly System.Collections.Generic.Dictionary<IDataObject, IDataObject> _dbGraphicCache = new System.Collections.Generic.Dictionary<IDataObject, IDataObject>();

    #endregion

    #region Защищённые поля

    [BelongsTo(" The constructor argument")]
    private readonly IDataBaseExporter _dbExporter;

    [BelongsTo(" The constructor argument")]private readonly IDbDefaultGraphicConvertStrategyProvider _strategyProvider;

    #endregion

    #region Конструкторы

    public DbDefaultGraphicProviderForDatabase(IDbDefaultGraphicConvertStrategyProvider strategyProvider, IDataBaseExporter dbExporter)
    {
        Guard.ThrowIf.Argument.IsNull(strategyProvider, nameof(strategyProvider));
        Guard.ThrowIf.Argument.IsNull(dbExporter, nameof(dbExporter));
        _strategyProvider = strategyProvider;
        _dbExporter = dbExporter;
    }

    #endregion

    #region IDbDefaultGraphicProviderForDatabase

    /// <summary>
    /// The status is always Success. The missing total counts every empty field seen before
    /// filling, including those filled afterwards.
    /// </summary>
    public DbAutoAssignGraphicResult SetDefaultGraphic(IDataSource defGraphicSource, IDataSource destDataSource, bool includeTablesWithoutDefaults)
    {
        Guard.ThrowIf.Argument.IsNull(defGraphicSource, nameof(defGraphicSource));
        Guard.ThrowIf.Argument.IsNull(destDataSource, nameof(destDataSource));
        var graphicCount = 0;
        var missingGraphicCount = 0;
        foreach (var table in destDataSource.DataTypedSources)
        {
            // A null default table is treated by the helper as a table without defaults.
            var counts = SetDefaultGraphic(defGraphicSource.DataTypedSources[table.DataType.Type], table, includeTablesWithoutDefaults);
            graphicCount += counts.AssignedGraphicCount;
            missingGraphicCount += counts.MissingGraphicCount;
        }

        return new DbAutoAssignGraphicResult(DbAutoAssignGraphicStatus.Success, graphicCount, missingGraphicCount);
    }

    #endregion

    #region Private members

    /// <summary>
    /// Returns zero counts when the destination is null, when it is skipped for lack of defaults,
    /// or when it has no DbGraphic fields.
    /// </summary>
    private TableGraphicCounts SetDefaultGraphic(IDataTypedSource defTable, IDataTypedSource destTable, bool includeTablesWithoutDefaults)
    {
        if (destTable == null)
        {
            return default;
        }

        var assignDefaultGraphic = defTable != null && defTable.DataObjects.Count > 0;
        if (!assignDefaultGraphic && !includeTablesWithoutDefaults)
        {
            return default;
        }

        var graphicFields = GetDbGraphicFields(destTable);
        if (graphicFields.Count == 0)
        {
            return default;
        }

        var assignedGraphicCount = 0;
        var missingGraphicCount = 0;
        // When includeTablesWithoutDefaults lets a table without defaults through, no strategy is
        // made. The loop then only counts missing fields and changes nothing.
        var graphicConvert = assignDefaultGraphic ? _strategyProvider.GetGraphicStrategy(destTable) : null;
        foreach (var item in destTable.DataObjects)
        {
            var emptyFields = GetEmptyFields(item, graphicFields);
            // Counted before filling. For example, an object with two empty fields where only one
            // gets filled adds 1 to assigned and 2 to missing.
            missingGraphicCount += emptyFields.Count;
            if (emptyFields.Count == 0 || graphicConvert == null)
            {
                continue;
            }

            // The strategy may find no row, and then this object's fields stay empty.
            var defaultObj = graphicConvert.FindDataObject(item, defTable);
            if (defaultObj != null)
            {
                assignedGraphicCount += SetEmptyFields(item, defaultObj, emptyFields);
            }
        }

        if (graphicConvert != null)
        {
            // Changes are accepted once per table after all objects are processed, whenever a
            // strategy ran, even if nothing was assigned.
            destTable.DataSource.AcceptChanges();
        }

        return new TableGraphicCounts(assignedGraphicCount, missingGraphicCount);
    }

    /// <summary>
    /// Контейнер со значениями количества заполненных и незаполненных графиков 3D
    /// </summary>
    private readonly struct TableGraphicCounts
    {
        public TableGraphicCounts(int assignedGraphicCount, int missingGraphicCount)
        {
            AssignedGraphicCount = assignedGraphicCount;
            MissingGraphicCount = missingGraphicCount;
        }

        /// <summary>
        /// Внесено трёхмерных графиков
        /// </summary>
        public int AssignedGraphicCount { get; }

        /// <summary>
        /// Незаполнено трёхмерных графиков
        /// </summary>
        public int MissingGraphicCount{ get; }
    }

    /// <summary>
    /// Returns how many fields were actually copied, which can be fewer than the number of empty
    /// fields.
    /// </summary>
    private int SetEmptyFields(IDataObject dataObject, IDataObject defDataObject, System.Collections.Generic.List<IDataFieldParent> emptyFields)
    {
        var count = 0;
        foreach (var field in emptyFields)
        {
            if(TryCopyEmptyField(dataObject, defDataObject, field))
            {
                count++;
            }
        }

        return count;
    }

    private bool TryCopyEmptyField(IDataObject dataObject, IDataObject defDataObject, IDataFieldParent emptyField)
    {
        // The default row's own field may be empty too, and then there is nothing to copy.
        var defDbGraphicObject = emptyField.GetParentData(defDataObject);
        if (defDbGraphicObject == null)
        {
            return false;
        }

        if (!_dbGraphicCache.TryGetValue(defDbGraphicObject, out var graphicObject))
        {
            graphicObject = _dbExporter.Export(defDbGraphicObject);
            if (graphicObject is not null)
            {
                _dbGraphicCache.Add(defDbGraphicObject, graphicObject);
            }
        }

        if (graphicObject is null)
        {
            return false;
        }

        // The exported object is the one assigned, not the default row's object itself.
        emptyField.SetParentData(dataObject, graphicObject);
        return true;
    }

    private System.Collections.Generic.List<IDataFieldParent> GetEmptyFields(IDataObject dataObject, System.Collections.Generic.List<IDataFieldParent> fields)
    {
        var emptyFields = new System.Collections.Generic.List<IDataFieldParent>();
        foreach (var field in fields)
        {
            // A field counts as empty when its parent data is null.
            if (field.GetParentData(dataObject) == null)
            {
                emptyFields.Add(field);
            }
        }

        return emptyFields;
    }

    private System.Collections.Generic.List<IDataFieldParent> GetDbGraphicFields(IDataTypedSource table)
    {
        // Matches the exact type DbGraphic; fields declared with a derived type are not picked up.
        return table.DataType.DataFields.OfType<IDataFieldParent>().Where(field => field.PropertyType == typeof(DbGraphic)).ToList();
    }

    #endregion
}

/*
 * Base class for specification rows that each describe one device. A row wraps a database object
 * reference, exposes it as TDevice, counts one unit by default, is always marked as specified and
 * has no child rows. Each subclass supplies the empty reference and the table attribute.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Строка спецификации по устройству АСУ: одна строка таблицы спецификации
/// на устройство, таблица объявлена в наследниках.
/// </summary>
/// <typeparam name="TDevice">Объект справочника устройства строки.</typeparam>
public abstract class AsuDeviceSpecRow<TDevice> : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    where TDevice : class, IDbObject
{
    protected sealed override int GetDbId() => DbId;

    protected abstract IDbObject EmptyRow { get; }

    /// <summary>
    /// Throws instead of returning null, so a subclass whose empty reference is still null fails
    /// with an error that names the device type.
    /// </summary>
    protected sealed override IDbObject EmptyDbRef() =>
        EmptyRow ?? throw new InvalidOperationException($"The empty {typeof(TDevice).Name} row is not loaded yet");

    [SpecField(Text = PlatformLocalizationDictionary.Device)]
    public TDevice? Db => DbRef as TDevice;

    [SpecField(Text = CaeModelLocalizationDictionary.TotalOnFloor)]
    public double SpecCount { get; set; } = 1;

    public bool IsSpec
    {
        get => true;
        set { }
    }

    /// <summary>
    /// Stays -1 until an id is assigned; GetDbId reports this value.
    /// </summary>
    public int DbId { get; set; } = -1;

    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo markersFilters) => new();
}

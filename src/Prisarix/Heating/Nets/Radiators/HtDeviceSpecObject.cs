using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Heating.DB.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Radiators;

/// <summary>
/// The base for specification rows built from a HeatingReDrawableDevice. Each row counts as exactly
/// one item, has no child rows, and takes its description from the device, then from the database
/// record, then from the subclass default.
/// </summary>
public abstract class HtDeviceSpecObject : IDbSpecificationObject
{
    protected readonly HeatingReDrawableDevice _device;
    
    protected HtDeviceSpecObject(HeatingReDrawableDevice device)
    {
        _device = device;
    }

    [SpecField(Text = PlatformLocalizationDictionary.Description)]
    public string Description
    {
        get
        {
            var description = GetDescription();
            // For example, an empty SpecDescription with Db null produces an empty string here, so
            // the subclass default is used.
            return string.IsNullOrEmpty(description) == false
                ? description
                : GetDefaultDescription();
        }
    }
    
    public int DbId { get; set; }
    /// <summary>
    /// Returns a new empty list on every call, and the filter argument is ignored.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new();

    /// <summary>
    /// The setters discard assigned values, so each object always reports one item that is included
    /// in the specification.
    /// </summary>
    public double SpecCount { get => 1.0d; set { } }
    public bool IsSpec { get => true; set { } }

    protected abstract string? GetDefaultDescription();
    
    private string? GetDescription()
    {
        // A null device gives an empty string, which Description then replaces with the default.
        if (_device == null)
            return string.Empty;
        
        if (string.IsNullOrEmpty(_device.SpecDescription) == false)
            return _device.SpecDescription;
        
        return _device.Db == null
            ? string.Empty 
            : _device.Db.DbSpecDescriptionOrDbName;
    }
}

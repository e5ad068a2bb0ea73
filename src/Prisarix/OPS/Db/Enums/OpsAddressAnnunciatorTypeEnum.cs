namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Addressing of a detector: addressed, threshold (not addressed) and so on.
/// </summary>
public enum OpsAddressAnnunciatorTypeEnum
{
    None,
    AddressDevice,
    Adsress,
    AndDefAddress,
    ConvZone,
    LineInputModule,
    LineInputModuleWithRelay,
    NotAdsress,
    PowerAndLineInputModule
}

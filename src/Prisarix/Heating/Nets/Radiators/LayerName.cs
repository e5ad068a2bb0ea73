namespace Prisarix.Heating.Nets.Radiators;

/// <summary>
/// The keys the heating add-in registers its object layers under in the layer settings (see the
/// add-in's layer service), by which the default layer setters look them up.
/// </summary>
internal static class LayerName
{
    /// <summary>The layer of radiators and registers ("HEATING_DEVICES").</summary>
    public const string HeatingReDrawableDevice = "HeatingReDrawableDevice";

    /// <summary>The layer of the fittings on heating devices ("HEATING_FIXTURES").</summary>
    public const string TbFixtures = "TbFixtures";
}

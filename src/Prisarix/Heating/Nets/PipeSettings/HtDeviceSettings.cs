/*
 * Holds a choke type and an auto-connection validity flag in one instance that is created the
 * first time Instance is read and shared from then on.
 */
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.PipeSettings;

public class HtDeviceSettings
{
    private static HtDeviceSettings _instance;

    public ChokeType ChokeType { get; set; }

    public bool IsChokeTypesValidForAutoConnection { get; set; }

    private HtDeviceSettings()
    {
    }

    public static HtDeviceSettings Instance => _instance ?? (_instance = new HtDeviceSettings());
}

/*
 * Resolves a GxSettingsViewModel from the platform container at construction and exposes it.
 */
namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

public class SelectGxViewModel
{
    public SelectGxViewModel()
    {
        GxSettings=Prisarix.CwPlatform.Resolve<GxSettingsViewModel>();
    }

    public GxSettingsViewModel GxSettings { get; private set; }
}

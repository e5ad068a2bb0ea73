/*
 * Sets a new ElLighting's GxId from the resolved settings' LightIndex and saves it; other objects
 * are ignored.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Utils;

namespace Prisarix.Electrica.Creators;

internal sealed class LightCreator : IDeviceCreator
{
    public void Create(IAcadObject obj)
    {
        if (obj is not ElLighting curElLighting) return;

        var settingsProvider = CwPlatform.ResolveNotNull<IElSettingsProvider>();
        curElLighting.GxId = settingsProvider.LightIndex;

        curElLighting.Save();
    }
}

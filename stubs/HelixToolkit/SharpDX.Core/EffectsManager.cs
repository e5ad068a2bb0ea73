// Stand-in for HelixToolkit's EffectsManager: owns the Direct3D 11 device a viewport would render with.
using System;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;

namespace HelixToolkit.SharpDX.Core
{
    /// <summary>
    /// Creates the Direct3D 11 device on construction, so it throws where Direct3D 11 is missing;
    /// releases it on <see cref="Dispose"/>.
    /// </summary>
    public class EffectsManager : IDisposable
    {
        public EffectsManager()
        {
            Device = new Device(DriverType.Hardware, DeviceCreationFlags.BgraSupport);
        }

        /// <summary>The device, null once disposed.</summary>
        public Device Device { get; private set; }

        public void Dispose()
        {
            Device?.Dispose();
            Device = null;
        }
    }

    /// <summary>The effects manager with the default shaders.</summary>
    public class DefaultEffectsManager : EffectsManager
    {
    }
}

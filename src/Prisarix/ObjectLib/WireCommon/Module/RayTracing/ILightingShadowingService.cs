/*
 * Creates the lighting shadow complexes and returns them as a list.
 */
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Module.RayTracing;

public interface ILightingShadowingService
{
    List<LightingShadowComplex> CreateShadowComplexes();
}

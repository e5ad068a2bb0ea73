namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// The material of a catalogue pipe, as the heat loss of a bare pipe depends on it.
    /// </summary>
    public enum PipeMaterial
    {
        /// <summary>Steel (black or galvanized).</summary>
        Steel = 0,

        /// <summary>Copper.</summary>
        Copper = 1,

        /// <summary>Plastic (polypropylene, cross-linked polyethylene ...).</summary>
        Polymer = 2,

        /// <summary>Multilayer metal-plastic.</summary>
        MetalPolymer = 3,

        /// <summary>Stainless steel.</summary>
        StainlessSteel = 4
    }

    /// <summary>
    /// The radiative properties of <see cref="PipeMaterial"/>.
    /// </summary>
    public static class PipeMaterialExtensions
    {
        /// <summary>
        /// The emissivity (degree of blackness) of the pipe's outer surface, which the heat loss of a bare
        /// pipe takes: 0.8 for steel, 0.6 for copper, 0.4 for stainless steel, 0.9 for plastics.
        /// </summary>
        public static double GetEmissivity(this PipeMaterial material)
        {
            switch (material)
            {
                case PipeMaterial.Copper:
                    return 0.6;
                case PipeMaterial.StainlessSteel:
                    return 0.4;
                case PipeMaterial.Polymer:
                case PipeMaterial.MetalPolymer:
                    return 0.9;
                default:
                    return 0.8;
            }
        }
    }
}

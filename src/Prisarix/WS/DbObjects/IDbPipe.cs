using Prisarix.Data;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue pipe as the joints and calculations see it: its sizes in millimetres, its short name and
    /// its sort (the series it belongs to).
    /// </summary>
    public interface IDbPipe : IDbObject
    {
        /// <summary>The nominal diameter (Ду).</summary>
        double Diameter { get; }

        /// <summary>The outer diameter (Дн).</summary>
        double OutDiameter { get; }

        /// <summary>The wall thickness.</summary>
        double WallThickness { get; }

        /// <summary>The short name.</summary>
        string ShortName { get; }

        /// <summary>The sort (series) of the pipe.</summary>
        string DbSort { get; }

        /// <summary>The pipe's table of friction losses and velocities, or null while none is set.</summary>
        DbPipePreassureLoss PipePreassureLoss { get; }

        /// <summary>The pipe's table of local resistance coefficients, or null while none is set.</summary>
        DbCoefficientOfLocalResistance CoefficientOfLocalResistance { get; }

        /// <summary>The material of the pipe.</summary>
        PipeMaterial PipeMaterial { get; }
    }
}

/*
 * Hides a property while the routing provider reports routing along walls, and shows it again once
 * that is switched off.
 */
using Prisarix.CAE.Module;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class IsNotRoutingAlongWalls : IFilterPropertyProvider
        {
            /// <summary>
            /// The flag is not cached here, so each visibility check asks the provider again and
            /// sees a toggle at once.
            /// </summary>
            private readonly IRoutingAlongWallsProvider _routingAlongWalls;

            public IsNotRoutingAlongWalls(IRoutingAlongWallsProvider routingAlongWalls)
            {
                Guard.ThrowIf.Argument.IsNull(routingAlongWalls, nameof(routingAlongWalls));
                _routingAlongWalls = routingAlongWalls;
            }

            /// <summary>
            /// Shown only while routing along walls is switched off.
            /// </summary>
            public bool Visible => !_routingAlongWalls.RoutingAlongWalls;
        }
    }
}

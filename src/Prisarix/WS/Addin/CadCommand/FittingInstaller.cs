/*
 * Places fittings one after another in a loop. Each round takes a new net and the current default
 * fitting creator, and creates a node with them. When the node is a fitting, its database id is
 * set by user, its water system and height are recalculated, and it is saved. The loop ends only
 * when no default creator is available or creation returns null.
 */
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Utils;

namespace Prisarix.WS.Addin.CadCommand
{
    [Component]
    public sealed class FittingInstaller : IFittingInstaller
    {
        private readonly IAcadNetFactory _acadNetFactory;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly IFittingCreatorFactory _fittingCreatorFactory;

        public FittingInstaller(
            IAcadNetFactory acadNetFactory,
            IDatabaseProxyComponent databaseProxyComponent,
            IFittingCreatorFactory fittingCreatorFactory)
        {
            // All three dependencies are checked at construction, so a missing one fails here and
            // not midway through the loop.
            Guard.ThrowIf.Argument.IsNull(fittingCreatorFactory, nameof(fittingCreatorFactory));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

            _acadNetFactory = acadNetFactory;
            _databaseProxyComponent = databaseProxyComponent;
            _fittingCreatorFactory = fittingCreatorFactory;
        }

        public void InstallFitting()
        {
            while (true)
            {
                var net = _acadNetFactory.NewNet();
                var fittingCreator = _fittingCreatorFactory.GetDefaultFittingCreator();
                if (fittingCreator == null)
                {
                    return;
                }

                var node = fittingCreator.CreateFitting(net);
                if (node == null)
                {
                    break;
                }

                // Nodes that are not ITbFittingBase are left exactly as created, and the loop
                // continues with the next one.
                var fitting = node as ITbFittingBase;
                if (fitting != null)
                {
                    // Both recalculations run after the id is set and before Save, so Save sees
                    // the recalculated water system and height.
                    _databaseProxyComponent.SetObjectDbIdByUser(fitting as IRefToDb, string.Empty);
                    fitting.RecalcWaterSystem();
                    fitting.RecalcHeight();
                    fitting.Save();
                }
            }
        }
    }
}

/*
 * Adds SCS steps to project auto-tests. Before the check, the SCS update runs and then fittings
 * are installed. After the check, the schema update command runs through the static
 * ScsAddIn.Studio, so the add-in must already be connected. The action produces no artifacts.
 */
using Prisarix.CAE.Project;
using Prisarix.SCS.AddIn.Reports.Schema.Generator;
using Prisarix.Utils;
using System.Collections.Generic;


namespace Prisarix.SCS.AddIn {
    [Component]
    public sealed class ScsProjectAutoTestAction : ICaeProjectAutoTestAction
    {
        public ScsProjectAutoTestAction(IScsUpdateService scsUpdateService, IScsFittingInstaller scsFittingInstaller, IScsSchemaUpdateCmd schemaUpdateCmd) {
            Guard.ThrowIf.Argument.IsNull(scsUpdateService, nameof(scsUpdateService));
            Guard.ThrowIf.Argument.IsNull(scsFittingInstaller, nameof(scsFittingInstaller));
            Guard.ThrowIf.Argument.IsNull(schemaUpdateCmd, nameof(schemaUpdateCmd));

            _scsUpdateService = scsUpdateService;
            _scsFittingInstaller = scsFittingInstaller;
            _schemaUpdateCmd = schemaUpdateCmd;
        }

        /// <inheritdoc />
        public void BeforeCheckAction(CaeProject project) {
            // The update runs before the fittings are installed.
            _scsUpdateService.Update();
            _scsFittingInstaller.InstallFittings();
        }

        /// <inheritdoc />
        public void AfterCheckAction(CaeProject project) {
            // This reads ScsAddIn.Studio, which stays null until ScsAddIn.OnConnect has run.
            ScsAddIn.Studio.ExecuteCommand(_schemaUpdateCmd);
        }

        /// <inheritdoc />
        public IReadOnlyList<object> GetAutoTestArtifacts(CaeProject project) {
            // A new empty list is returned on each call.
            return new List<object>();
        }

        private readonly IScsUpdateService _scsUpdateService;
        private readonly IScsFittingInstaller _scsFittingInstaller;
        private readonly IScsSchemaUpdateCmd _schemaUpdateCmd;
    }
}

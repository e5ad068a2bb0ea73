/*
 * Runs the OPS steps around a project auto-test. Before the check it runs the OPS update service
 * and then installs SCS fittings. After the check it does nothing. It reports no artifacts,
 * returning a new empty list on each call.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project;
using Prisarix.OPS.Module;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Modul
{
	[Component]
	public sealed class OpsProjectAutoTestAction : ICaeProjectAutoTestAction
	{
		#region " ---------------- Конструкторы ---------------- "

		public OpsProjectAutoTestAction(IOpsUpdateService opsUpdateService, IScsFittingInstaller scsFittingInstaller)
		{
			Guard.ThrowIf.Argument.IsNull(opsUpdateService, "opsUpdateService");
			Guard.ThrowIf.Argument.IsNull(scsFittingInstaller, "scsFittingInstaller");

			_opsUpdateService = opsUpdateService;
			_scsFittingInstaller = scsFittingInstaller;
		}

		#endregion

		#region " ---------------- Поля ---------------- "

		private readonly IOpsUpdateService _opsUpdateService;
		private readonly IScsFittingInstaller _scsFittingInstaller;

		#endregion

		#region " ---------------- ICaeAutoTestAction ---------------- "

		/// <summary>
		/// The update runs before the fittings are installed, and both finish before the check
		/// starts.
		/// </summary>
		public void BeforeCheckAction(CaeProject project)
		{
			_opsUpdateService.Update();
			_scsFittingInstaller.InstallFittings();
		}

		public void AfterCheckAction(CaeProject project)
		{
		}

		public IReadOnlyList<Object> GetAutoTestArtifacts(CaeProject project)
		{
			return new List<Object>();
		}

		#endregion
	}
}

namespace Prisarix.ASU.Assistant {

	using Prisarix.ASU.Core.ProjectModel;
	using Prisarix.ASU.Assistant.Catalog;

	/// <summary>
	/// What the tools of an assistant work on: the model of a project, the catalog and the name of the project
	/// </summary>
	public sealed class AssistantContext {

		#region Constructors

		/// <summary>
		/// All three must be non-null; an empty project name passes the guards.
		/// </summary>
		public AssistantContext(AsuProjectModel model, ICatalog catalog, string projectName) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(catalog);
			Guard.ThrowIf.Argument.IsNull(projectName);

			Model = model;
			Catalog = catalog;
			ProjectName = projectName;
		}

		#endregion
		#region Entities

		/// <summary> The model of the project </summary>
		public AsuProjectModel Model { get; }

		/// <summary> The catalog the devices are taken from </summary>
		public ICatalog Catalog { get; }

		/// <summary> The name of the project </summary>
		public string ProjectName { get; }

		#endregion
	}
}

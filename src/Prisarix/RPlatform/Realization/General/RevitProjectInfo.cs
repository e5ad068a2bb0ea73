/*
 * Wraps the document's ProjectInfo element, passing it to the RevitElement base and exposing the
 * raw Revit object through a public property.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;

	#endregion

	/// <summary>
	/// Сохраняет информацию об активном проекте Revit Project.
	/// </summary>
	internal sealed class RevitProjectInfo : RevitElement, IRevitProjectInfo
	{
		#region Constructors

		internal RevitProjectInfo(ProjectInfo projectInfo)
		: base(projectInfo)
		{
			ProjectInfo = projectInfo;
		}

		#endregion

		#region Properties

		public ProjectInfo ProjectInfo { get;  }

		#endregion
	}
}

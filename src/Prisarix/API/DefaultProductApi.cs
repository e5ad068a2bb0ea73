/*
 * Api.Start runs once: it calls Start for the product and error-callback service pairs, then
 * subscribes to ExceptionLogger.ExceptionOccured so that each logged exception goes to
 * ErrorCallbackService.SendErrorInfo and on to every client in its static CallbackChannels list.
 * PrisarixProduct drives the studio workspace. It creates, opens and closes projects, and toggles
 * ExceptionLogger.DisableEsc. It passes plan creation and opening to the injected
 * IStudioPlanService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Trace = System.Diagnostics.Trace;

namespace Prisarix.API
{
	internal static class Api
	{
		public static void Start()
		{
			// Started is set only after the handler is attached, so a second call returns here and
			// the handler is not attached twice.
			if (Started)
				return;

			Start<PrisarixProduct, IPrisarixProduct>("Prisarix.api");
			Start<ErrorCallbackService, IErrorCallbackService>("Prisarix.api.errorcallback");
			ExceptionLogger.ExceptionOccured += ExceptionLogger_ExceptionOccured;
			Started = true;
		}

		static bool Started { get; set; }
		private static void ExceptionLogger_ExceptionOccured(object sender, ErrorInfoArgs e)
		{
			ErrorCallbackService.SendErrorInfo(e.ErrorInfo);
		}

		static void Start<T, TIface>(string addres) where T : TIface
		{
		}
	}

	sealed class PrisarixProduct : IPrisarixProduct
	{
		private readonly IStudioPlanService _studioPlanService;
		public PrisarixProduct(IStudioPlanService studioPlanService)
		{
			Guard.ThrowIf.Argument.IsNull(studioPlanService, nameof(studioPlanService));
			_studioPlanService = studioPlanService;
		}
		public bool NewProject(string projectDirectory, string projectName, string dataBasePath = null)
		{
			// One of the types is the workspace's own item type, so at least two are needed; with
			// types {workspace, A, B} the first other one, A, is picked.
			if (WorkspaceExtension.PrjTypes.Count <= 1)
				return false;
			IPrjType type =
				WorkspaceExtension.PrjTypes.FirstOrDefault(
					t => t != WorkspaceExtension.Workspace.ItemType);

			IWorkspace workspace = WorkspaceExtension.Workspace;
			if (workspace.IsOpened)
				workspace.Close();

			// If the workspace is still open after Close, no project is created and false is
			// returned.
			if (workspace.IsOpened)
				return false;
			// With directory C:\p and name X this gives C:\p\X.csp, while the solution goes into a
			// subfolder as C:\p\X\X.csw.
			string prjFile = OS.PathCombiner.Combine(projectDirectory, projectName + ".csp");
			// A database is attached only when dataBasePath is not null.
			IProject prj = WorkspaceExtension.Workspace.AddNew(type, prjFile, dataBasePath != null, dataBasePath);
			string slnFile = OS.PathCombiner.Combine(OS.PathCombiner.Combine(projectDirectory, projectName), projectName + ".csw");
			// Если проект создать удалось, то
			if (prj != null)
			{
				WorkspaceExtension.Workspace.Create();
				// The workspace is created and saved to the solution file only once AddNew has
				// returned a project; otherwise it is closed.
				workspace.SaveAs(slnFile);
			}
			else
			{
				workspace.Close();
				return false;
			};
			return true;
		}

		public void DisableEscOnExcLogger()
		{
			ExceptionLogger.DisableEsc = true;
		}

		public void EnableEscOnExcLogger()
		{
			ExceptionLogger.DisableEsc = false;
		}

		public bool OpenProject(string slnPath)
		{
			Studio.Studio.Instance.Workspace.Open(slnPath);
			// The result is the workspace state after Open, not a value returned by Open.
			return Studio.Studio.Instance.Workspace.IsOpened;
		}

		public void CloseSolution(bool saveall)
		{
			Trace.WriteLine("CloseSolution");
			// Without saveall, unsaved changes are dropped by CloseNoSave.
			if (saveall)
				Studio.Studio.Instance.Workspace.SaveAll();
			Studio.Studio.Instance.Workspace.CloseNoSave();
		}

		public bool CreatePlan(string planName)
		{
			return _studioPlanService.CreatePlan(planName);
		}

		public bool OpenPlan(string name)
		{
			return _studioPlanService.OpenPlan(name);
		}
	}

	sealed class ErrorCallbackService : IErrorCallbackService
	{
		static readonly List<IErrorCallbackClient> CallbackChannels = new List<IErrorCallbackClient>();

		public void SubscribeClient()
		{
		}

		public static void SendErrorInfo(ErrorInfo errorInfo)
		{
			// Clients are called in list order; an exception from one client stops delivery to the
			// rest.
			foreach (var channel in CallbackChannels)
				channel.OnError(errorInfo);
		}
	}
}

/*
 * Routes traces. It queries node objects, applies trace data, handles canal selection on the plan
 * from a property grid button, runs the route command with a floating page, and installs vertical
 * traces.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.Studio.Forms;

namespace Prisarix.CAE.Module.TraceRouter;

public interface ITraceRouterService : ICwComponent
{
	/// <summary>
	/// Given the previous id and the index cpInd, returns the node id and its connected and element
	/// objects through out parameters.
	/// </summary>
	void GetNodeObjects(GlobalId prevId, out GlobalId nodeId, int cpInd, out GlobalId[] connObjs, out GlobalId[] elemObjs);

	void SetDataToTrace(IAcadNode traceWo, ITraceDataSetter canalDataSetter);

	void InstanceOnPlanCanalSelection(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg);

	void RouteTraceCommand(ITraceDataSetter canalDataSetter, Prisarix.Acad.FloatingPropertyPage.FloatingPropertyPage floatingWnd);

	/// <summary>
	/// The generic type must derive from AcadVerticalTrace and also implement IVerticalTrace.
	/// </summary>
	void AutoInstallVerticalTraces<TVerticalTrace>(IAcadNet net, ITraceDataSetter dataSetter)
		where TVerticalTrace : AcadVerticalTrace, IVerticalTrace;

	void InstallVerticalTrace(IAcadNet net, AcadJoint node, ITraceDataSetter dataSetter);
}

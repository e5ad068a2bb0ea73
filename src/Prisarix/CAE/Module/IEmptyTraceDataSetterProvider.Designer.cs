namespace Prisarix.CAE.Module;

public interface IEmptyTraceDataSetterProvider
{
	ITraceDataSetter ProvideEmptyTraceDataSetter();
}

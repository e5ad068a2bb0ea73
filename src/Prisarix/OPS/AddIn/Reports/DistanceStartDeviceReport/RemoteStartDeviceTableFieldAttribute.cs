using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    /// <summary>
    /// Атрибут, определяющий, что члена класса следует сохранить в документ.
    /// Обладает возможностью задавать текст колонки таблицы отчета.
    /// </summary>
    public sealed class RemoteStartDeviceTableFieldAttribute : ItemAttribute
    {
    }
}

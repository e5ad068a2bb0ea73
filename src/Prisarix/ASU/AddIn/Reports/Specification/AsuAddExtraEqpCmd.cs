/*
 * Command for entering extra equipment in an ASU project. It keeps the base command's behaviour
 * and the same three services, and changes only where the data comes from: the ASU database,
 * fetched through the database proxy.
 */
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Расширенный ввод оборудования для АСУ: данные берутся из базы проекта АСУ.
/// </summary>
public sealed class AsuAddExtraEqpCmd : SpecAddExtraEqpCmd
{
    private readonly IDatabaseProxyComponent _databaseProxy;

    public AsuAddExtraEqpCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings, IDatabaseProxyComponent databaseProxy)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(messageBoxOutput);
        Guard.ThrowIf.Argument.IsNull(docReportSettings);
        Guard.ThrowIf.Argument.IsNull(databaseProxy);
        _databaseProxy = databaseProxy;
    }

    /// <summary>
    /// Overrides the base data-source hook. Each call goes back to the proxy, so the command reads
    /// whatever ASU database the proxy returns at that moment.
    /// </summary>
    protected override Data.IDataSource GetActiveDataSource() => _databaseProxy.GetAsuDb();
}

/*
 * Runs a report's regeneration command directly, and checks in an auto test that report types can
 * be updated. UpdateReport gets the command instance from the studio command register, assigns the
 * report and its Document, then calls DoImpl synchronously. The register is resolved once and
 * cached in a static field. ReportUpdaterTest scans Prisarix assemblies and reports each
 * ReportDocument subclass that is not marked NotForAutoTest and implements neither IReportUpdater
 * nor ICustomUpdateForTests.
 */
using System;
using System.Reflection;

using static Prisarix.CAE.Project.CaeAddin;
using Prisarix.Platform;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Core;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.CAE.Report._Common;

public static class ReportUpdater
{
    private static IStudioCommandsRegister? _commandsRegister;

    public static void UpdateReport<TReport, TCommand>(TReport document)
        where TReport : ReportDocument
        where TCommand : DocReportCommand<TReport>
    {
        var command = GetCommand<TCommand>();
        // Both assignments must come before DoImpl, which reads DocumentObject, for example to get
        // the base folder.
        command.DocumentObject = document;
        command.Document = document.Document;
        command.DoImpl();
    }

    private static T GetCommand<T>() where T : class
    {
        if (_commandsRegister == null)
        {
            _commandsRegister = CwPlatform.ResolveNotNull<IStudioCommandsRegister>();
        }
        
        // Throws when the register returns null or an object that is not a T.
        if (_commandsRegister.GetCommand(typeof(T)) is not T command)
        {
            throw new Exception($"Can't found command {typeof(T).FullName}");
        }

        return command;
    }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class NotForAutoTestAttribute : Attribute
{
}

[CwTestClass(Text = "Проверка отчетов для автотестов", Category = "Auto Tests")]
public sealed class ReportUpdaterTest
{
    [CwTest]
    public void TestReports()
    {
        var isError = false;
        var assemblies = PrisarixTypesProvider.GetPrisarixAssemblies();
        foreach (var assembly in assemblies)
        {
            var assemblyTypes = assembly.GetTypes();
            foreach (var assemblyType in assemblyTypes)
            {
                // IsSubclassOf excludes ReportDocument itself, and inherit false means a
                // NotForAutoTest mark on a base class does not exempt derived reports.
                if (assemblyType.IsSubclassOf(typeof(ReportDocument))
                    && assemblyType.GetCustomAttributes(typeof(NotForAutoTestAttribute), false).Length == 0 
                    && !typeof(IReportUpdater).IsAssignableFrom(assemblyType)
                    && !typeof(ICustomUpdateForTests).IsAssignableFrom(assemblyType))
                {
                    isError = true;
                    // Every offending type is logged before the final assert, so one run lists all
                    // of them.
                    Assert.Message(new TestMessage(assemblyType.FullName ?? "", TestMessageType.Error));
                }
            }
        }
        
        Assert.False(isError);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Platform.Platform;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Utils;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The process's one Studio, started as the program starts it (StudioFactory over StudioCoreProvider):
    /// its start loads the plug-in that the library declares ([assembly: AddIn], build/Prisarix/AssemblyAttributes.cs)
    /// and connects and starts the extensions it lists. The platform's own container does not build in the test
    /// process (its CAD components are made by the CAD host's interop), so the container is a mock as in the first
    /// Studio test: the plug-in it hands out is the Studio's PlugIn over the listed extensions, each made by its
    /// constructor with mocked services; the Studio's window extension gets its own window builder and factory.
    /// </summary>
    public sealed class StudioStart : IDisposable
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        private readonly object _savedContainer = ContainerField.GetValue(null);
        private readonly string _settings =
            Path.Combine(Path.GetDirectoryName(typeof(PlugInSystem).Assembly.Location)!, "settings.data");
        private readonly bool _ownSettings;

        public StudioStart()
        {
            // the program's own switch: no splash screen at the start
            _ownSettings = !File.Exists(_settings);
            if (_ownSettings)
            {
                File.WriteAllText(_settings, "<Settings><NoSplash /></Settings>");
            }

            Container.Setup(c => c.Resolve<IApplicationInformation>())
                .Returns(Mock.Of<IApplicationInformation>(a => a.ApplicationType == ApplicationTypeEnum.CaeCommunications));
            ContainerField.SetValue(null, Container.Object);
            Assembly library = typeof(PlugInSystem).Assembly;
            object builder = Activator.CreateInstance(library.GetType("Prisarix.Studio.Core.UI.WindowBuilder"), true);
            object factory = Activator.CreateInstance(library.GetType("Prisarix.Studio.Core.UI.WindowFactory"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { new StudioCommandsRegister(Container.Object) }, null);
            List<IExtension> extensions = library.GetCustomAttribute<AddInAttribute>().Types
                .Select(type => (IExtension)Construct(type, builder, factory)).ToList();
            Container.Setup(c => c.Resolve<IPlugIn>()).Returns(() => new PlugIn(extensions));

            ExceptionLogger.ExceptionOccured += OnLogged;
            // on a thread with a stack of its own size: the start is deep, and a runner's pool thread ran out of stack
            Prisarix.Studio.Core.IStudio studio = null;
            var start = new System.Threading.Thread(() => studio = new StudioFactory(new StudioCoreProvider()).Create(), 64 << 20);
            start.Start();
            start.Join();
            Studio = studio;
            ExceptionLogger.ExceptionOccured -= OnLogged;
        }

        public Mock<IContainer> Container { get; } = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };

        public Prisarix.Studio.Core.IStudio Studio { get; }

        /// <summary>What the Studio's start logged, one description each.</summary>
        public List<string> Logged { get; } = new List<string>();

        private void OnLogged(object sender, ErrorInfoArgs e) => Logged.Add(e.ErrorInfo?.Description ?? string.Empty);

        private static object Construct(Type type, object windowBuilder, object windowFactory)
        {
            ConstructorInfo constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .OrderByDescending(c => c.GetParameters().Length).First();
            object[] arguments = constructor.GetParameters().Select(p =>
                p.ParameterType.Name == "IWindowBuilder" ? windowBuilder
                : p.ParameterType.Name == "IWindowFactory" ? windowFactory
                : MockOf(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }

        private static object MockOf(Type type)
        {
            var mock = (Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(type));
            mock.DefaultValue = DefaultValue.Mock;
            return mock.Object;
        }

        public void Dispose()
        {
            ContainerField.SetValue(null, _savedContainer);
            if (_ownSettings)
            {
                File.Delete(_settings);
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Prisarix.Platform;
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix
{
    /// <summary>
    /// Представляет программный интерфейс для взаимодействия с пакетом Prisarix.
    /// Пакет инициализируется при запуске программы следующим образом:
    /// <code>
    /// CwPlatform.InitializeContainer();
    /// </code>
    /// </summary>
    public static class CwPlatform
    {
        static CwPlatform()
        {
           CadPlatform = DefineCadPlatform();
        }

        public static bool Silent { get; set; }

        /// <summary>
        /// Возвращает true, если текущий поток является STA-потоком (GUI).
        /// </summary>
        public static bool IsGuiThread => Thread.CurrentThread.GetApartmentState() == ApartmentState.STA;

        /// <summary>
        /// Тип CAD-платформы, в процессе которой запущена библиотека Prisarix
        /// </summary>
        public static CadPlatform CadPlatform { get; private set; }

        /// <summary>
        /// Matches the lowercased process name against the prefixes declared on the CadPlatform
        /// fields; when nothing matches, the result is the enum's default value.
        /// </summary>
        private static CadPlatform DefineCadPlatform()
        {
            var cadPlatformDict = new System.Collections.Generic.Dictionary<string, CadPlatform>();
            foreach (var CadPlatformField in typeof(CadPlatform).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                var CadPlatformAttributes = (CadPlatformProcessNameAttribute[])CadPlatformField.GetCustomAttributes(typeof(CadPlatformProcessNameAttribute), false);
                var cadPlatformValue = (CadPlatform)CadPlatformField.GetValue(null);
                foreach (var cadPlatformAttribute in CadPlatformAttributes)
                {
                    // Two fields declaring the same prefix make Add throw inside the static
                    // constructor, and CwPlatform then cannot be used at all.
                    cadPlatformDict.Add(cadPlatformAttribute.StartsWith, cadPlatformValue);
                }
            }

            var thisProcessName = Process.GetCurrentProcess().ProcessName.ToLower();
            // With several matching prefixes the winner depends on the dictionary's order, so
            // prefixes should not overlap.
            return cadPlatformDict.Where(cadPlatform => thisProcessName.StartsWith(cadPlatform.Key)).Select(cadPlatform => cadPlatform.Value).FirstOrDefault();
        }

        private static IContainer _container;
        /// <summary>
        /// Shared by the strict members, which fail with a clear message before initialization;
        /// Resolve and TryResolve check for null instead.
        /// </summary>
        private static IContainer Container => _container ?? throw new NullReferenceException("Container not initialized");

        /// <summary>
        /// Must run before any strict resolve. Calling it again replaces the container.
        /// </summary>
        public static IContainer InitializeContainer()
        {
            System.Collections.Generic.List<Type> types;
            AttributeFilteringData attributeFilteringData;

            try
            {
                var filteratorService = new TypeFiltratorService(PrisarixTypesProvider.GetTypes().ToList());
                types = filteratorService.Types;
            }
            catch (ReflectionTypeLoadException reflectionTypeLoadException)
            {
                // Every loader error is shown before rethrowing, since the exception text alone
                // hides them.
                foreach (var exception in reflectionTypeLoadException.LoaderExceptions)
                {
                    WinMessageBox.Show(exception.ToString(), "Error");
                }

                throw;
            }
            
            attributeFilteringData = new AttributeFilteringData(types);
            _container = new Container(new TypeCollector(types), attributeFilteringData);
            return _container;
        }

        public static T Resolve<T>() where T : class
        {
            // Returns null instead of throwing when the container is not initialized.
            return _container?.Resolve<T>();
        }

        public static bool TryResolve<T>(out T value) where T : class
        {
            value = default(T);
            if (_container?.IsRegistered<T>() == true)
            {
                value = _container?.Resolve<T>();
            }

            return value != null;
        }

        /// <summary>
        /// Resolves an object of the specified type or throws an exception if cannot resolve the object.
        /// </summary>
        /// <returns>The implementation of the type for which the container is configured.</returns>
        public static T ResolveNotNull<T>() where T : class
        {
            var res = Container.Resolve<T>();
            // The message holds the literal "T", not the name of the requested type.
            if (res == null) throw new NullReferenceException(nameof(T));
            return res;
        }

        /// <summary>
        /// Resolves an object of the specified type.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> to resolve.</param>
        /// <returns>The implementation of the type for which the container is configured.</returns>
        public static object Resolve(Type type)
        {
            return Container.Resolve(type);
        }

        public static bool IsRegistered<T>()
        {
            return Container.IsRegistered<T>();
        }
    }
}

/*
 * Discovers tests by reflection over the assemblies loaded when ReflectTest is called, and builds
 * a fresh tree each time: a root bound to the UI dispatcher, one class item per test class and one
 * test item per test method. Each class gets a single target instance from the container, shared
 * by all of its test items. Classes with no runnable test method never enter the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.Platform;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Settings;
using Prisarix.Utils;

namespace Prisarix.Controls.UI.AutoTest
{
    /// <summary>
    /// Строит дерево автотестов: классы с <see cref="CwTestClassAttribute"/> сборки этого атрибута и загруженных
    /// сборок, помеченных <see cref="CwTestAssembly"/>, и их методы с <see cref="CwTestAttribute"/> без параметров или с
    /// параметрами-путями (<see cref="TestSourcePathAttribute"/>, их значения дает <see cref="ITestSourcePathFormater"/> при
    /// запуске). Объект тестового класса берется из контейнера; если его не создать, тесты класса проваливаются при запуске.
    /// </summary>
    [Component]
    internal sealed class AutoTestReflector : IAutoTestReflector
    {
        private readonly IContainer _container;
        private readonly ITestSourcePathFormater _pathFormater;

        public AutoTestReflector(IContainer container, ITestSourcePathFormater pathFormater)
        {
            _container = container;
            _pathFormater = pathFormater;
        }

        /// <inheritdoc />
        public IReadOnlyList<ISettingsControl> Settings { get; } = Array.Empty<ISettingsControl>();

        /// <inheritdoc />
        public AutoTestRootItem ReflectTest()
        {
            // Falls back to the calling thread's dispatcher when no WPF application is running, so
            // the tree can also be built outside an application.
            var dispatcher = System.Windows.Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            var root = new AutoTestRootItem(dispatcher);
            // Only assemblies already loaded are searched, so an assembly loaded later needs
            // another ReflectTest call.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()
                         .Where(a => a == typeof(CwTestClassAttribute).Assembly || a.IsDefined(typeof(CwTestAssembly), false)))
            {
                foreach (var type in GetTypes(assembly))
                {
                    // The class attribute is not looked up on base classes, so a subclass of a
                    // test class needs its own mark.
                    var attr = type.GetCustomAttribute<CwTestClassAttribute>(false);
                    if (attr == null)
                    {
                        continue;
                    }

                    // Only public methods are taken, inherited ones included. A method with no
                    // parameters passes the All check because it holds vacuously.
                    var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                                      .Where(m => m.IsDefined(typeof(CwTestAttribute), true) &&
                                                  m.GetParameters().All(p => p.IsDefined(typeof(TestSourcePathAttribute), false)))
                                      .ToList();
                    if (methods.Count == 0)
                    {
                        continue;
                    }

                    // Resolved once per class before its items are made, so every test of the
                    // class works on the same object, and state left by one test is seen by the
                    // next.
                    var target = CreateTarget(type);
                    var classItem = new AutoTestClassItem(target) { TypeAttr = attr };
                    foreach (var method in methods)
                    {
                        classItem.Children.Add(new AutoTestItem(target, method, _pathFormater));
                    }

                    root.Children.Add(classItem);
                }
            }

            return root;
        }

        private object CreateTarget(Type type)
        {
            try
            {
                return _container.Resolve(type);
            }
            catch (Exception)
            {
                // Any resolution failure becomes null instead of stopping discovery of the other
                // classes.
                return null;
            }
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When some types fail to load, the exception still carries those that did load,
                // with null in place of the rest, so the loaded types are kept.
                return e.Types.Where(t => t != null);
            }
        }
    }
}

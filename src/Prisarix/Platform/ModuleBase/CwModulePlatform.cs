/*
 * Runs the startup and shutdown of the injected components. RunSystem takes a named mutex, then
 * calls Initialize on every component and after that Activate on every component. EndSystem calls
 * Deactivate on all components, then Deinitialize on all, and then releases the mutex. An
 * exception in either sequence is logged, not rethrown, so the remaining calls of that sequence
 * are skipped. The mutex field also serves as the "running" flag that Dispose checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Guard;
using Prisarix.ModuleBase;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Platform.ModuleBase
{
    [Component(AutoActivate = true)]
    public sealed class CwModulePlatform : ICwModuleStorage, IDisposable
    {
        /// <summary>
        /// Components are visited in list order in every phase. No phase reverses the order on
        /// shutdown.
        /// </summary>
        private readonly IReadOnlyList<ICwComponent> _components;
        private Mutex _mutex;
        private readonly IApplicationInformation _applicationInformation;

        public CwModulePlatform(IReadOnlyList<ICwComponent> components, IApplicationInformation applicationInformation)
        {
            ThrowIf.Argument.IsNull(components, nameof(components));
            ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            _components = components;
            _applicationInformation = applicationInformation;
        }

        public void RunSystem()
        {
            // The mutex is created before the try, so a failure to create it is not logged here.
            // It propagates to the caller instead.
            CreateMutex();

            try
            {
                // Initialize runs on every component before any Activate, so activation can rely
                // on all components being initialized. A throw here skips ActivateSystem entirely.
                InitializeSystem();
                ActivateSystem();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        public void EndSystem()
        {
            try
            {
                DeactivateSystem();
                DeinitializeSystem();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }

            // This sits outside the try, so the mutex is released even when shutdown logged an
            // exception.
            DestroyMutex();
        }

        private void CreateMutex()
        {
            // The name is the application name, a space and the short version. With process id
            // 1234, name App and version 2.1, the mutex is "1234_App 2.1".
            string name = _applicationInformation.ApplicationName + " " + _applicationInformation.ShortVersion;
            var p = Process.GetCurrentProcess();
            // The process id makes the name distinct per process. Passing true makes the calling
            // thread the owner, and that same thread must later release it.
            _mutex = new Mutex(true, $"{p.Id}_{name}");
        }

        private void DestroyMutex()
        {
            Mutex mutex = _mutex;
            // The field is cleared before release, so a later Dispose sees null and does not run
            // EndSystem a second time.
            _mutex = null;
            mutex?.ReleaseMutex();
        }

        private void InitializeSystem()
        {
            foreach (ICwComponent component in _components)
            {
                component.Initialize();
            }
        }

        private void DeinitializeSystem()
        {
            foreach (ICwComponent component in _components)
            {
                component.Deinitialize();
            }
        }

        private void ActivateSystem()
        {
            foreach (ICwComponent component in _components)
            {
                component.Activate();
            }
        }

        private void DeactivateSystem()
        {
            foreach (ICwComponent component in _components)
            {
                component.Deactivate();
            }
        }

        public void Dispose()
        {
            // Dispose runs the shutdown only when EndSystem has not already released the mutex.
            if (_mutex != null)
            {
                EndSystem();
            }
        }
    }
}

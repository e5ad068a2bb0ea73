/*
 * Contract for building an AutoTestRootItem tree of tests and exposing a read-only list of
 * settings controls.
 */
using System.Collections.Generic;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Settings;

namespace Prisarix.Controls.UI.AutoTest
{
    public interface IAutoTestReflector
    {
        AutoTestRootItem ReflectTest();
        IReadOnlyList<ISettingsControl> Settings { get; }
    }
}

/*
 * Uses reflection to check that each concrete IViewPart implementation has an entry in
 * ElementModel3DGenerator.Factories. It fails with the type name when one is missing.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.IfcTools.Graphics;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;
using Assert = Prisarix.Studio.AutoTest.Assert;

namespace Prisarix.IfcTools.AutoTest;

[CwTestClass]
public sealed class ViewPartIfcFactoryExistenseTest
{
    [CwTest]
    public void ViewPartIfcFactoryExistenseCheck()
    {
        var elementGenerator = new ElementModel3DGenerator(null, null);
        // Only types in the assembly that declares IViewPart are scanned, and abstract types and
        // interfaces are skipped because they are never instantiated.
        foreach (Type t in typeof(IViewPart).Assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && typeof(IViewPart).IsAssignableFrom(t)))
            Assert.True(elementGenerator.Factories.ContainsKey(t), "There in no factory for: " + t.Name);
    }
}

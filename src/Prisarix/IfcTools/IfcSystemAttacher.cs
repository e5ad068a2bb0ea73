/*
 * Assigns exported IFC products to IfcSystem groups. A top-level system named after the
 * application holds products directly. When a product's source object carries UgoTypeAttribute, it
 * holds a nested system named by the localized attribute text, and the product goes there instead.
 * Systems are created on first use and cached by name for the attacher's lifetime. The model is
 * committed after each attach.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Xbim.Ifc4.Interfaces;
using Guard;

namespace Prisarix.IfcTools;

internal sealed class IfcSystemAttacher
{
    private readonly IIfcModelDecorator _model;
    private readonly Dictionary<string, IfcSystemDecorator> _systems = new();

    /// <summary>
    /// Falls back to the fixed name both when the lookup returns null and when it throws.
    /// </summary>
    private string ApplicationName
    {
        get
        {
            try
            {
                return ApplicationInformation.ApplicationName ?? "Prisarix";
            }
            catch
            {
                return "Prisarix";
            }
        }
    }

    public IfcSystemAttacher(IIfcModelDecorator model)
    {
        _model = model;
    }

    public void AttachObjectToSystem(IAcadObject acadObject, IIfcProduct ifcProduct)
    {
        if (ifcProduct == null)
        {
            return;
        }

        // The application system is created before any child system, so the parent passed below is
        // never missing.
        var appSystem = GetOrCreateSystem(ApplicationName);
        // Only attributes declared on the concrete runtime type count, because inherit is false. A
        // null acadObject makes the pattern fail and sends the product to the application system.
        if (acadObject?.GetType()
                .GetCustomAttributes(typeof(UgoTypeAttribute), false)
                .FirstOrDefault() is UgoTypeAttribute ugoTypeAttribute)
        {
            GetOrCreateSystem(LocalizationManager.Localize(ugoTypeAttribute.Text), appSystem).AddElement(ifcProduct);
        }
        else
        {
            appSystem.AddElement(ifcProduct);
        }

        _model.Commit();
    }

    /// <summary>
    /// The parent link is made only when the system is first created. A cached system is returned
    /// as is, whatever parent is passed. Both overloads share one cache keyed only by name.
    /// </summary>
    private IfcSystemDecorator GetOrCreateSystem(string systemName, IfcSystemDecorator parentSystem)
    {
        if (_systems.TryGetValue(systemName, out var foundSystemDecorator))
        {
            return foundSystemDecorator;
        }

        var newSystemDecorator = IfcSystemDecorator.Create(_model, systemName);
        parentSystem.AddSystem(newSystemDecorator);
        _systems[systemName] = newSystemDecorator;
        return newSystemDecorator;
    }

    private IfcSystemDecorator GetOrCreateSystem(string systemName)
    {
        if (_systems.TryGetValue(systemName, out var foundSystemDecorator))
        {
            return foundSystemDecorator;
        }

        var newSystemDecorator = IfcSystemDecorator.Create(_model, systemName);
        _systems[systemName] = newSystemDecorator;
        return newSystemDecorator;
    }
}

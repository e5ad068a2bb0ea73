using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Data.Forms.WPF;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.Forms;

[Component]
public sealed class DbPropertyCustomControlManager : IDbPropertyCustomControlManager
{
    private readonly IReadOnlyCollection<Type> _customControls;
    private readonly IReadOnlyCollection<IShowTreeControlFilter> _showControlFilters;
    private readonly IContainer _container;

    /// <summary>
    /// Init a new instance <see cref="DbPropertyCustomControlManager"/>
    /// </summary>
    /// <param name="showControlFilters">The show control filters <seealso cref="IShowTreeControlFilter"/></param>
    /// <param name="container">The controls container <seealso cref="IContainer"/></param>
    /// <param name="collectorService">The control collector service<seealso cref="ICustomControlCollectorService"/></param>
    public DbPropertyCustomControlManager(IReadOnlyCollection<IShowTreeControlFilter> showControlFilters,
                                          IContainer container,
                                          ICustomControlCollectorService collectorService)
    {
        Guard.ThrowIf.Argument.IsNull(collectorService, nameof(collectorService));
        Guard.ThrowIf.Argument.IsNull(container, nameof(container));
        Guard.ThrowIf.Argument.IsNull(showControlFilters, nameof(showControlFilters));

        _showControlFilters = showControlFilters;
        _container = container;

        // The order of this collection sets priority: the first matching type wins.
        _customControls = collectorService.CustomControlTypes;
    }

    /// <summary>
    /// Returns the component, if there is one, assigned to the db object
    /// </summary>
    /// <param name="obj">Db object (<see cref="IDbObject"/>) 
    /// <para>Or the database properties within which the finder should be looking</para>
    /// </param>
    /// <returns>The component <see cref="IDbPropertyCustomControl"/></returns>
    public IDbPropertyCustomControl? GetCustomControl(object obj)
    {
        // A null object matches no type, so null is returned.
        foreach (Type customControlInfo in _customControls)
        {
            if (CheckConformity(customControlInfo, obj))
            {
                // A viewer control is returned only when a show filter accepts the object.
                // Otherwise the search goes on with later types instead of stopping.
                if (typeof(IKitStructViewer).IsAssignableFrom(customControlInfo))
                {
                    if (CheckTreeControlDisplay(obj))
                    {
                        return CreateCustomControl(customControlInfo);
                    }
                }
                else
                {
                    return CreateCustomControl(customControlInfo);
                }
            }
        }

        return null;
    }

    private IDbPropertyCustomControl CreateCustomControl(Type customControlType)
    {
        // The resolved component must implement IDbPropertyCustomControl, or the cast throws.
        return (IDbPropertyCustomControl)_container.Resolve(customControlType)!;
    }

    private bool CheckTreeControlDisplay(object obj)
    {
        // With no show filters this is always false, so viewer controls are never returned.
        return _showControlFilters.Any(f => f.IsShow(obj));
    }

    private static bool CheckConformity(MemberInfo customControlInfo, object obj)
    {
        DbPropertyCustomControlAttribute? controlAttribute = customControlInfo.GetCustomAttribute<DbPropertyCustomControlAttribute>();
        // Every collected type must carry the attribute. A type without it throws as soon as the
        // loop reaches it, even if a later type would match.
        Guard.ThrowIf.Variable.IsNull(controlAttribute, nameof(controlAttribute));

        return controlAttribute.ObjectType.IsInstanceOfType(obj);
    }
}

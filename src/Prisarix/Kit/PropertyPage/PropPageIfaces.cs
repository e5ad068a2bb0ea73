/*
 * Declares two property-page hooks. One supplies a grid image and raises an event when it changes.
 * The other builds a button handler from a handler type, a property descriptor and the selected
 * object.
 */
using Prisarix.Kit.ImageContainer;
using Prisarix.Reflection;
using System;
using System.ComponentModel;

namespace Prisarix.Kit.PropertyPage
{
    public interface IPropertyGridImageProvider
    {
        IImageSource PropertyGridImage { get; }
        event EventHandler PropertyGridImageChanged;
    }

    public interface IPropertyPageButtonHandlerFactory
    {
        PropPageButtonHandler CreateButtonHandler(Type handlerType, PropertyDescriptor prop, ICustomTypeDescriptor selectedItem);
    }
}

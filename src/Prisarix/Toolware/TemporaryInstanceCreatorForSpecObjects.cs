/*
 * Creates instances of a given type through the object factory of a CAD net, returning null and
 * writing a trace line when ObjectCreatorHelper reports that the type cannot be created.
 */
using System;
using System.Diagnostics;
using Prisarix.Acad.Emit;
using Prisarix.Acad.Net;
using Prisarix.CAE.Model.BoM;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Toolware
{
    [Component]
    public sealed class TemporaryInstanceCreatorForSpecObjects:ITemporaryInstanceCreatorForSpecObjects
    {
        private readonly IAcadNetFactory _netFactory;

        private IAcadNet? _net;
        public TemporaryInstanceCreatorForSpecObjects(IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory,nameof(netFactory));
            _netFactory = netFactory;
        }

        public object? CreateInstance(Type objType)
        {
           if(!ObjectCreatorHelper.CanCreate(objType))
            {
                Trace.WriteLine($"TemporaryInstanceCreatorForSpecObjects: экземпляр типа {objType?.FullName} создать нельзя, запись пропущена.");
                return null;
            }

            // The net is created lazily on the first creatable request and then reused for every
            // later instance.
            if (_net == null) _net = _netFactory.NewNet();
            return _net.ObjectFactory.CreateObjectInstance(objType);
        }
    }
}

/*
 * Creates ScsTextElement objects through the injected object factory and gives each one a net from
 * the net factory.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib
{
    /// <summary>
    /// Фабрика создания объектов класса <see cref="ScsTextElement" />.
    /// </summary>
    [Component]
    public sealed class ScsTextElementFactory : IScsTextElementFactory
    {
        public ScsTextElementFactory(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
        {
            // Both dependencies are checked for null before either field is assigned, with
            // netFactory checked first.
            Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, "woObjectFactory");
            _woObjectFactory = woObjectFactory;
            this._netFactory = netFactory;
        }

        #region Методы
        /// <inheritdoc />
        public IScsTextElement Create()
        {
            // NewNet is called once per Create call, so each element receives the net produced by
            // its own call.
            return _woObjectFactory.CreateTextElement<ScsTextElement>(this._netFactory.NewNet());
        }
        #endregion
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadNetFactory _netFactory;
    }
}

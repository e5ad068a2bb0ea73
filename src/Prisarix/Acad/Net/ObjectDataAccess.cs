using System;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils;

namespace Prisarix.Acad.Net
{
    /// <summary>
    /// Access to the data of one drawing object through a wrapper: the wrapper is pointed at the
    /// object and opened when the access is made, and closed and freed when it is disposed.
    /// </summary>
    public sealed class ObjectDataAccess : IObjectData
    {
        private IWsWoWrapper _wrapper;
        private readonly bool _isOpen;

        public ObjectDataAccess(GlobalId id, IWsWoWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;

            // An object that cannot be opened (a null or erased id) still gives an access; its
            // parts then report the wrapper's own failures.
            if (!id.IsNull && wrapper.WorkWith(id) == ErrCode.Ok)
                _isOpen = wrapper.Open() == ErrCode.True;
        }

        public IWsWoWrapper Wrapper => _wrapper ?? throw new ObjectDisposedException(nameof(ObjectDataAccess));

        public IDsData DsData => Wrapper.DsData;
        public IWoCadElement WoElement => Wrapper.WoElement;
        public IWoCadConnector WoConnector => Wrapper.WoConnector;
        public IWoCadDrawContext WoCadDraw => Wrapper.WoCadDraw;
        public IWoCadContour WoContour => Wrapper.WoContour;
        public IWoCadTextNote WoTextNote => Wrapper.WoTextNote;
        public IWoCadConnection WoLinks => Wrapper.WoLinks;
        public IWoCadComplex WoComplex => Wrapper.WoComplex;
        public IWoCadTextElement WoTextElement => Wrapper.WoTextElement;
        public IWoCadBlockElement WoBlockElement => Wrapper.WoBlockElement;
        public IWoCadDotField WoDotField => Wrapper.WoDotField;

        public void Dispose()
        {
            if (_wrapper == null)
                return;

            // Close pairs with the Open of the constructor; the wrapper is freed either way.
            if (_isOpen)
                _wrapper.Close();
            _wrapper.Free();
            _wrapper = null;
        }
    }
}

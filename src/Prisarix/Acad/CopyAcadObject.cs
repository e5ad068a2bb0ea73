/*
 * Makes a deep copy of one Acad object's data onto an existing destination object. Do sets the
 * service to copy data children but not references. When copyOwnerData is false, Do also remembers
 * the source so that its own object-child values are skipped. Child objects with known metadata
 * are created in the destination net and filled recursively through CloneData, and data objects
 * are created on the destination's paper id.
 */
using System;
using Prisarix.Utils;

namespace Prisarix.Acad
{
    public class CopyAcadObject : CloneAcadDataService
    {
        /// <summary>
        /// Protected, so instances come from Do or a subclass; the paper id is used for every data
        /// object this instance creates.
        /// </summary>
        protected CopyAcadObject(
            int paperId)
        {
            _ugoDataBankComponent = CwPlatform.ResolveNotNull<IUgoDataBankComponent>();
            _paperId = paperId;
        }

        protected override bool SkipSource(object srcObj)
        {
            // True only for an object equal to the source remembered by Do; with copyOwnerData
            // true nothing is remembered, and this returns false.
            if (_srcObj != null && _srcObj.Equals(srcObj))
            {
                return true;
            }

            return false;
        }

        public static void Do(IAcadObject srcObj, IAcadObject dstObj, bool copyOwnerData = true)
        {
            // A null destination makes the call a no-op.
            if (dstObj == null)
            {
                return;
            }

            var service = new CopyAcadObject(dstObj.AcId.paperId)
            {
                DoReferenceFieldsCopy = false,
                DoChildFieldsCopy = true,
                _srcObj = copyOwnerData ? null : srcObj
            };
            service.DoCopy(srcObj, dstObj);
        }

        protected void DoCopy(IAcadObject srcObj, IAcadObject dstObj)
        {
            CloneData(((INetObject)dstObj).Net, srcObj, dstObj);
        }

        protected override object CloneObject(IAcadNet destNet, object src)
        {
            if (src == null)
            {
                return null;
            }

            UgoTypeInfo info = _ugoDataBankComponent.GetUgoTypeInfo(src.GetType());
            // Types without metadata are not cloned; the same instance is returned and shared with
            // the source.
            if (info == null)
            {
                return src;
            }

            object dest = destNet.ObjectFactory.CreateObjectInstance(src.GetType());
            CloneData(destNet, src, dest);
            return dest;
        }

        protected override object CloneDataObject(IAcadNet destNet, object src)
        {
            AcadData data = src as AcadData;
            // Anything that is not AcadData yields null, which CopyFields drops from lists but
            // assigns to a single data-child property.
            if (data == null)
            {
                return null;
            }

            IAcadData dest = destNet.ObjectFactory.CreateDo(data.GetType(), _paperId);
            CloneData(destNet, data, dest);
            return dest;
        }

        private readonly int _paperId;


        private readonly IUgoDataBankComponent _ugoDataBankComponent;

        private object _srcObj;
    }
}

/*
 * Base for changers that swap a bus device's database record. The constructor indexes the object's
 * children by socket type, and IsSuitable loads a candidate record's train items into the same
 * dictionary and compares the two; subclasses supply Change.
 */
using System;
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Interfaces;

namespace Prisarix.OPS
{
    public abstract class OpsReplaceChangerBase : IBusChanger
    {
        protected readonly OpsTrainStructureDictionary _structureDictionary;

        public abstract void Change(object dbObj);

        protected OpsReplaceChangerBase(IAcadObject obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            _structureDictionary = new OpsTrainStructureDictionary(obj);
            _structureDictionary.InitObject();
        }

        public Type DbObjectType => _structureDictionary.Instance.DbRef.GetType();

        public bool IsSuitable(object dbObj)
        {
            // Bus boxes and bus end devices are always suitable; any other record must be a
            // DbContactTrainProvider.
            if (!OpsTrainStructureDictionary.IsBusDevice(dbObj))
                return true;
            if (!(dbObj is DbContactTrainProvider))
                return false;
            _structureDictionary.DbInstance = (DbContactTrainProvider) dbObj;
            _structureDictionary.InitDbObject();
            return _structureDictionary.IsDeviceSuitable();
        }
    }
}

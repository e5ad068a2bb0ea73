/*
 * ElTransformerItem wraps an ElTransformer so it can act as a port and port master. The port name
 * and image come from the transformer's TitleName and Image, port lists and flags are forwarded to
 * the transformer, and Save delegates to it. TransformerDbIdSelector supplies the catalogue record
 * type used by the DbId selector, and GxCategoryConverter exposes one shared converter instance
 * for ElObjCategory values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.DataGridObjects;

namespace Prisarix.Electrica
{
    public class ElTransformerItem : IPort, IPortMaster, ISaveObject
    {
        public ElTransformerItem(ElTransformer transformer)
        {
            Transformer = transformer;
        }

        [SubProperty]
        public ElTransformer Transformer { get; set; }

        /// <summary>
        /// Returns a new empty list on every read, and AddSlave and Remove do nothing, so the item
        /// never holds slaves.
        /// </summary>
        List<IPortSlave> IPort.Slaves => new List<IPortSlave>();

        string IPort.GetPortName() => Transformer.TitleName;

        Enum IPort.Image => Transformer.Image;

        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {
        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
        }

        ConnectHighlightInfo IPort.GetHighlightInfo() => new ConnectHighlightInfo();

        public void Save()
        {
            Transformer.Save();
        }

        string IPort.OutLabel => Transformer.TitleName;

        public List<IPort> PortList => Transformer.PortList;

        public bool IsDictate => ((IPortMaster)Transformer).IsDictate;

        public bool IsPortExpandable => ((IPortMaster)Transformer).IsPortExpandable;
    }

    public class TransformerDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbElTransformer.EmptyObjRef.GetType();
        }
    }

    public class GxCategoryConverter : EnumConverter<Prisarix.SP130.ElObjCategory>
    {
        public static readonly IValueConverter Instance = new GxCategoryConverter();
    }
}

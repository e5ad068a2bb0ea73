/*
 * Holds a wire choice as a database id together with a length and a count, and formats them as a
 * short text. Only UsingWireDbId, Length and Count carry UgoProperty. The Wire property resolves
 * the ElWire from the database proxy on every read and writes back only its id.
 */
using System.ComponentModel;
using System.Drawing.Design;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [UgoType (3110, Text = "ElWireWrapper", Version =Version)]
    public class ElWireWrapper
    {
        private double _length;
        private int _count;

        #region Constants

        public const int Version = 0;

        #endregion

        public ElWireWrapper()
        {
            // Goes through the setter so the count starts at 1 rather than 0.
            Count = 1;
        }

        [PropertyOrder (100)]
        [Property (Text = ElsLocalizationDictionary.ElsCableWire, Category = ElsLocalizationDictionary.CategoryInformation)]
        [Editor (typeof(Data.Forms.Design.DbEditorNewObjectNotFiltred), typeof(UITypeEditor))]
        public ElWire Wire
        {
            get 
            {
                // Looked up on each access; null when no object is found for the id or the object
                // is not an ElWire.
                var dbProxy = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
                var item = dbProxy.GetDataObject(typeof(ElWire), UsingWireDbId);
                return item == null ? null : item.Object as ElWire;
            }
            set
            {
                UsingWireDbId = value.DbId;
            }
        }

        [UgoProperty]
        public int UsingWireDbId
        {
            get; set;
        }

        [PropertyOrder (110)]
        [UgoProperty]
        [Property (Text = ElsLocalizationDictionary.ElsLength, Category = ElsLocalizationDictionary.CategoryInformation)]
        public double Length
        {
            get
            { 
                return _length;
            }
            set 
            {
                // Negative values are ignored and the previous length is kept; 0 is accepted.
                if (value < 0) return;
                _length = value;
            }
        }

        [PropertyOrder (120)]
        [UgoProperty]
        [Property (Text = ElsLocalizationDictionary.ElsCount, Category = ElsLocalizationDictionary.CategoryInformation)]
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                // Values below 1 are ignored, so the count stays at least 1.
                if(value < 1)
                    return;
                _count = value;
            }
        }

        public override string ToString()
        {
            // Each Wire access repeats the database lookup. A count of 1 omits the count prefix,
            // while a count of 3 puts 3x before the wire name.
            if (Wire == null)
                return WireCommonLocalizationDictionary.WirePlaceholderByText.GetLocalizedString();
            return Count != 1 
                ? $"{Count}x{Wire.DbName}, L={Length} {DataBaseLocalizationDictionary.Meter.GetLocalizedString()}"
                : $"{Wire.DbName}, L={Length.ToInvariantString()} {DataBaseLocalizationDictionary.Meter.GetLocalizedString()}";
        }
    }
}

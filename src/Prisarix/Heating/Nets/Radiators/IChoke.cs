using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;

namespace Prisarix.Heating.Nets.Radiators {
    /// <summary>
    /// Перемычка
    /// </summary>
    public interface IChoke : IAcadObject, INode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged, I3DObjectView,
        IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject {
        /// <summary>
        /// Истина , если перемычка горизонтальная левая или правая
        /// </summary>
        bool IsRightOrLeftChoke { get; }
    }
}

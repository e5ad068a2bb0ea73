/*
 * Groups three property-visibility filters, each built around one object and reporting through
 * Visible whether a property should be shown. Each constructor rejects a null argument with
 * ArgumentNullException. Visible is recomputed on every read from the object's current value, so
 * it follows later changes. The outer class has only an empty constructor and serves to hold the
 * nested filters.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using System;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts.PropertyVisible
{
    /// <summary>
    /// Класс доступа к свойствам
    /// </summary>
    public class PropertyVisible
    {
        public PropertyVisible()
        {

        }

        /// <summary>
        /// Видимость свойства в зависимости от значения проперти PortPourpose
        /// </summary>
        public sealed class PortPourposeIsScs : IFilterPropertyProvider
        {
            public PortPourposeIsScs(IPortPourposeProvider kit)
            {
                if (kit is null)
                {
                    throw new ArgumentNullException(nameof(kit));
                }

                _kit = kit;
            }

            public bool Visible
            {
                get
                {
                    // True only for SCS; any other purpose hides the property.
                    return _kit.PortPourpose == ScsPortPourposeEnum.SCS;
                }
            }
            private readonly IPortPourposeProvider _kit;
        }

        /// <summary>
        /// Видимость свойства "Тип UTP розетки" == Другое
        /// </summary>
        public sealed class UtpSocketTypeIsOther : IFilterPropertyProvider
        {
            public UtpSocketTypeIsOther(IDbScsUtpSocket socket)
            {
                if (socket is null)
                {
                    throw new ArgumentNullException(nameof(socket));
                }

                _socket = socket;
            }
            /// <summary>
            /// DbScsUtpSocket uses this filter so that OtherType appears only for the OTHER kind.
            /// </summary>
            public bool Visible => _socket.UtpSocketType == ScsUtpSocketTypeEnum.OTHER;
            private readonly IDbScsUtpSocket _socket;
        }

        /// <summary>
        /// Видимость свойства "Тип UTP розетки" == Модуль или Предсобранное рабочее место
        /// </summary>
        public sealed class UtpSocketTypeIsModuleOrPreAssembled : IFilterPropertyProvider
        {
            public UtpSocketTypeIsModuleOrPreAssembled(IDbScsUtpSocket socket)
            {
                if (socket is null)
                {
                    throw new ArgumentNullException(nameof(socket));
                }

                _socket = socket;
            }
            /// <summary>
            /// DbScsUtpSocket uses this filter for cable system type, port type and port count.
            /// These properties hide as soon as the kind changes to anything else.
            /// </summary>
            public bool Visible => _socket.UtpSocketType == ScsUtpSocketTypeEnum.MODUL || _socket.UtpSocketType == ScsUtpSocketTypeEnum.PRE_ASSEMBLED_WORK_PLACE;
            private readonly IDbScsUtpSocket _socket;
        }
    }
}

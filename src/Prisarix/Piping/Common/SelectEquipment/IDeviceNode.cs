using Prisarix.Acad;
using Prisarix.Data;
using System;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.SelectEquipment
{
    /// <summary>
    /// Equipment node that links to a catalogue record and collects selection errors.
    /// </summary>
    public interface IDeviceNode : IDeviceNodeParams
    {
        /// <summary>
        /// Catalogue id of the record; DbIdType gives the record type it refers to.
        /// </summary>
        int DbId { get; set; }

        Type DbIdType { get; }

        bool IsSelected { get; }


        List<string> Errors { get; }
        /// <summary>
        /// Получает значение ссылки на базу данных для текущего экземпляра.
        /// </summary>
        IDbObject Db { get; }



        bool IsProcessed { get; set; }

        /// <summary>
        /// Compares nodes by equipment content, not by reference.
        /// </summary>
        bool IsEquals(IDeviceNode otherNode);
    }
}

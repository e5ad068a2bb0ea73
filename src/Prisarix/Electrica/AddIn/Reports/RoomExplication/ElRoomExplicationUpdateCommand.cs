/*
 * Runs the electrical version of the room explication update. It keeps all of the base command's
 * behaviour and overrides only the record factory. Every row is therefore an
 * ElRoomExplicationRecord, which adds the electrical-safety room extension as an extra field.
 */
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Electrica.AddIn.Reports.RoomExplication
{
    public sealed class ElRoomExplicationUpdateCommand : RoomExplicationUpdateCommand
    {
        #region Конструкторы

        public ElRoomExplicationUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IRoomNumeratorService roomNumeratorService, IDocReportSettingsService docReportSettings,
            IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, roomNumeratorService, docReportSettings, netFactory)
        {
        }

        #endregion

        #region Методы

        /// <summary>
        /// Returning the derived record type is what brings the ElRoomExtension column into the
        /// explication.
        /// </summary>
        protected override RoomExplicationRecord GetNewExplicationRecord()
        {
            return new ElRoomExplicationRecord();
        }

        #endregion
    }
}

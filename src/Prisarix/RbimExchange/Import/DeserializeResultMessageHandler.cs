namespace Prisarix.RbimExchange.Import {
    using System;
    using Prisarix.EBimSerializer.Serialize.Serializers;
    using Prisarix.EBimSerializer.Serialize.SerializableObjects;
    using Prisarix.RBim.RPlatform.Application;
    using Prisarix.RBim.RPlatform.General;
    using Prisarix.RBimExchangerCommon.Serializer;
    using Resources;

    public sealed class DeserializeResultMessageHandler : IDeserializeResultMessageHandler {
        private readonly IRevitApplication _application;
        private readonly IBugSender _bugSender;

        public DeserializeResultMessageHandler(IRevitApplication application, IBugSender bugSender) {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Guard.ThrowIf.Argument.IsNull(bugSender, nameof(bugSender));
            _application = application;
            _bugSender = bugSender;
        }

        /// <summary>
        /// Only failed reads show a dialog; Ok and UserCancel are silent, and an unexpected error is
        /// reported through the bug sender without showing anything to the user.
        /// </summary>
        public void ShowMessage(DeserializeVersionModelResult<SerializableModel> result) {
            switch (result.Status) {
                case DeserializeResultStatus.InvalidFileFormat:
                    _application.ShowTaskDialog(Strings.Ошибка, Strings.ФайлНеСодержитНеобходимыхДанных);
                    break;

                case DeserializeResultStatus.TryOpenNewerVersion:
                    _application.ShowTaskDialog(Strings.Ошибка, Strings.НевозможноПрочитатьДанные_ДанныеСохраненыВБолееНовойВерсии);
                    break;

                case DeserializeResultStatus.WrongModelData:
                    // Model data that cannot be read is shown to the user as invalid or corrupted data.
                    _application.ShowTaskDialog(Strings.Ошибка, Strings.НевозможноПрочитатьДанные_ДанныеНеверныИлиПовреждены);
                    break;

                case DeserializeResultStatus.UndefinedError:
                    // An unexpected error without an exception is ignored.
                    if (result.Exception != null) {
                        _bugSender.SendBug(result.Exception, false);
                    }
                    break;

                case DeserializeResultStatus.Ok:
                case DeserializeResultStatus.UserCancel:
                    break;

                default:
                    // Any status not handled above throws rather than being passed over.
                    throw new ArgumentOutOfRangeException(result.Status.ToString());
            }
        }
    }
}

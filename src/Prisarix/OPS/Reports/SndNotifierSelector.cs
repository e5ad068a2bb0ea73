/*
 * Lets the user pick a sound notifier from the database for one room record and applies it to that
 * record's notifier. Only three notifier types are offered, and only those whose noise level is at
 * least the record's required level. When the chosen database id differs from the current one, the
 * notifier is re-pointed, its farthest point for the room contour is recomputed and it is saved.
 * Whenever a notifier is chosen, the record is refreshed afterwards. Select always returns an
 * empty string.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Kit.Editors;

namespace Prisarix.OPS.Reports
{
    /// <summary>
    ///     Выбор оповещателя с проверкой уровеня шума
    /// </summary>
    public sealed class SndNotifierSelector : ISelectObjectEditorSelector
    {
        /// <summary>
        ///     Создает экземпляр
        /// </summary>
        /// <param name="opsSound">Ведомость расчета.</param>
        /// <param name="databaseProxyComponent">Прокси-компонент базы</param>
        /// <param name="opsFarthestPointService">Сервис получения дальних точек.</param>
        public SndNotifierSelector(IOpsSoundAlarmRoomRecord opsSound,
            IDatabaseProxyComponent databaseProxyComponent,
            IOpsFarthestPointService opsFarthestPointService)
        {
            Guard.ThrowIf.Argument.IsNull(opsSound, "opsSound");
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, "databaseProxyComponent");
            Guard.ThrowIf.Argument.IsNull(opsFarthestPointService, "opsFarthestPointService");
            _opsSound = opsSound;
            _databaseProxyComponent = databaseProxyComponent;
            _opsFarthestPointService = opsFarthestPointService;
        }

        /// <summary>
        ///     Запустить выбор
        /// </summary>
        /// <returns></returns>
        public object Select()
        {
            // A null result, or a result that is not an IDbOpsNotifier, ends the call with nothing
            // changed.
            var dbNotifier = _databaseProxyComponent.SelectDbObject<IDbOpsNotifier>(NotifierSelectPredicate) as IDbOpsNotifier;
            if (dbNotifier == null)
                return string.Empty;
            var notifier = _opsSound.Notifier;
            // Choosing the notifier already assigned skips the recompute and the save, but the
            // record is still refreshed below.
            if (notifier.DbId != dbNotifier.DbId)
            {
                notifier.DbId = dbNotifier.DbId;
                // DbId is set before this call, so the farthest point is computed for the newly
                // chosen device.
                _opsFarthestPointService.TryGetFarthestPoint(_opsSound.Contour, notifier, true);
                // Saved after both the id change and the farthest-point call.
                notifier.SaveMe();
            }
            // Refreshes the record's data from the notifier as it now stands.
            _opsSound.UpdateRecord();
            return string.Empty;
        }

        /// <summary>
        ///     Предикат выбора венесенного в БД оповещателя
        /// </summary>
        /// <param name="dbNotifier">Оповещатель из базы данных</param>
        /// <returns></returns>
        private bool NotifierSelectPredicate(IDbOpsNotifier dbNotifier)
        {
            var notifierType = dbNotifier.NotifierType;
            // Any notifier type other than these three is hidden, whatever its noise level.
            if (notifierType != OpsNotifierTypeEnum.ZEUS19_2W &&
                notifierType != OpsNotifierTypeEnum.FLAME_SOUND_SIREN &&
                notifierType != OpsNotifierTypeEnum.FLAME_GROUP_SOUND_SIREN)
                return false;
            // Because the less-than test is negated, a level equal to the requirement passes. With
            // SndReqLevel 85, a notifier at 85 is offered and one at 84 is not.
            return !(dbNotifier.NoiseLevel < _opsSound.SndReqLevel);
        }

        #region Поля

        /// <summary>
        ///     Ведомость расчета.
        /// </summary>
        private readonly IOpsSoundAlarmRoomRecord _opsSound;
        /// <summary>
        ///     Текущий прокси-компонент
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        /// <summary>
        ///     Сервис получения дальних точек.
        /// </summary>
        private readonly IOpsFarthestPointService _opsFarthestPointService;

        #endregion
    }
}

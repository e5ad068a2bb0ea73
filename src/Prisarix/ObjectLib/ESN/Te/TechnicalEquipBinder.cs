using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Electrica;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Te
{
    /// <summary>
    /// Обработчик ТО для потребителя.
    /// См. <see cref="TechnicalEquipBinder{T}"/>
    /// </summary>
    internal static class TechnicalEquipBinder
    {
        /// <summary>
        /// Привязка ТО <paramref name="technicalEquip"/> к объекту <paramref name="consumer"/>
        /// </summary>
        /// <param name="consumer">Потребитель</param>
        /// <param name="technicalEquip">ТО</param>
        public static void Bind(ElConsumer consumer, TechnicalEquip technicalEquip)
        {
            Guard.ThrowIf.Argument.IsNull(consumer, nameof(consumer));
            Guard.ThrowIf.Argument.IsNull(technicalEquip, nameof(technicalEquip));

            // A socket takes the equipment's database id only when that id is positive; zero or
            // negative ids keep the current one.
            if (consumer is ElSocket socket && technicalEquip.DbSocketId > 0)
            {
                socket.DbId = technicalEquip.DbSocketId;
            }

            if (consumer is IElLoadingEq loadingEq)
            {
                loadingEq.TechEquipPrp = technicalEquip;
            }

            // The consumer is saved even when neither branch applied.
            consumer.Save();
        }
    }

    /// <summary>
    /// Обработчик ТО для потребителя
    /// </summary>
    /// <typeparam name="T">Тип потребителя, для которого выполняется привязка ТО</typeparam>
    internal sealed class TechnicalEquipBinder<T> : IDisposable where T : ElConsumer
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly TechnicalEquip _technicalEquip;

        /// <summary>
        /// Обработчик ТО для потребителя
        /// </summary>
        /// <param name="objectCreatorNotifier">Уведомитель объектов будущей отрисовки</param>
        /// <param name="technicalEquip">ТО</param>
        public TechnicalEquipBinder(IObjectCreatorNotifier objectCreatorNotifier, TechnicalEquip technicalEquip)
        {
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(technicalEquip, nameof(technicalEquip));
            _objectCreatorNotifier = objectCreatorNotifier;
            _technicalEquip = technicalEquip;
            _objectCreatorNotifier.ObjectsCreated += OnObjectsCreated;
        }


        private void OnObjectsCreated(object sender, MultipleObjectsArgs args)
        {
            // Created objects of other types are ignored.
            foreach (var consumer in args.ArgObjects.OfType<T>())
            {
                TechnicalEquipBinder.Bind(consumer, _technicalEquip);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            _objectCreatorNotifier.ObjectsCreated -= OnObjectsCreated;
        }

        #endregion
    }
}

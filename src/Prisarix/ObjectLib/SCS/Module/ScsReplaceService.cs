using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.Module
{
    /// <summary>
    /// Сервис работы с SCS, используется для непосредственной работы с ScsBaseCross
    /// </summary>
    [Component]
    public sealed class ScsReplaceService : IScsReplaceService
    {
        /// <summary>
        /// Сервис для общения с базой данных, <see cref="IDatabaseProxyComponent"/>
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        /// <summary>
        /// Определяет новый экземпляр класса ScsReplaceService с указанной реализацией IDatabaseProxyComponent.
        /// </summary>
        /// <param name="databaseProxyComponent">Сервис для общения с базой данных, <see cref="IDatabaseProxyComponent"/>.</param>
        /// <exception cref="System.ArgumentNullException"> <paramref name="databaseProxyComponent"/> — <see langword="null"/>.</exception>
        public ScsReplaceService(IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            _databaseProxyComponent = databaseProxyComponent;
        }


        /// <summary>
        /// Метод для обновления SCS Кросса при переключении пользователем типа Промежуточно распределительного боку в свойствах. <see cref="IScsReplaceService.UpdateCross"/>.
        /// </summary>
        /// <param name="crosses">SCS Кросов для обновления</param>
        public void UpdateCross(IEnumerable<object> crosses)
        {
            // The sequence is materialised once because it is walked twice: once to find the DbId
            // and once to update the crosses.
            var currentCrosses = crosses as IList<object> ?? crosses.ToList();

            
            // Нахождение первого подходящего ScsBaseCross, для получения DbId из него
            var firstDbIdProviderCross = currentCrosses.OfType<IDbIdProvider>().FirstOrDefault();
            // -1 is used when no object exposes a DbId; if the lookup finds no DbScsBaseCross for
            // it, the method returns without changing anything.
            int dbId = -1;
            if (firstDbIdProviderCross != null)
            {
                dbId = firstDbIdProviderCross.DbId;
            }

            // Нахождение DbObject с помощью метода SelectDbObject
            if (!(_databaseProxyComponent.SelectDbObject(typeof(DbScsBaseCross), dbId) is DbScsBaseCross dbScsBaseKross))
            {
                // Without a catalogue record there is nothing to copy, so every cross in the
                // selection is left as it was.
                return;
            }

            foreach (var cross in currentCrosses)
            {
                // Objects that are not ScsBaseCross are skipped; they may still have supplied the
                // DbId above.
                if (cross is ScsBaseCross scsBaseKross)
                {
                    // Назначение нового DbId в ScsBaseCross
                    scsBaseKross.DbId = dbScsBaseKross.DbId;

                    var phones = scsBaseKross.GetChildren<ScsPhoneProfile>();

                    // Изменения количество колонок в промежуточно распределительном блоке
                    var dbColumnCount = dbScsBaseKross.ColumnCount;
                    var localPhonesCount = phones.Count;

                    // Если колонок в DB бывает больше, то добавляем колонки в SCS 
                    // и Если колонок в DB бывает меньше, то отчищаем лишние колонки в SCS
                    if (dbColumnCount > localPhonesCount)
                    {
                        // Slot numbers run from 1 to the column count, and a profile is added only
                        // for a number no existing profile holds. For example, 4 columns with
                        // profiles in slots 1 and 3 gets new profiles in slots 2 and 4.
                        for (int index = 1; index <= dbColumnCount; index++)
                        {
                            bool notcontainslot = phones.All(c => c.SlotNumber != index);
                            if (notcontainslot == true)
                            {
                                AddProfile(scsBaseKross, index);
                            }
                        }
                    }
                    else if (dbColumnCount < localPhonesCount)
                    {
                        // Example: 6 local profiles and 4 columns give 2 removals, taken from the
                        // end of ContentList.
                        int deleteCount = localPhonesCount - dbColumnCount;

                        for (int i = 0; i < deleteCount; i++)
                        {
                            scsBaseKross.RemoveChild(scsBaseKross.ContentList[localPhonesCount - i - 1]);
                        }
                    }

                    // Назначение нового NumOfMaxModules для каждого профиля
                    foreach (var profile in scsBaseKross.ProfileList)
                    {
                        // This runs after adding or removing, so profiles created just above also
                        // take the plint count of the cross's current Db.
                        profile.NumOfMaxModules = scsBaseKross.Db.PlintCountInColumn;
                        profile.SaveMe();
                    }
                }
            }
        }

        /// <summary>
        /// Добавляет линию в выбранный ScsBaseCross с указанным индексом
        /// </summary>
        /// <param name="cross">Выбранный ScsBaseCross</param>
        /// <param name="index">Индекс добавляемой линии</param>
        public static void AddProfile(ScsBaseCross cross, int index)
        {
            // The profile is created on the same paper as the cross that will own it.
            var profile = cross.Net.ObjectFactory.CreateDo<ScsPhoneProfile>(cross.AcId.paperId);
            cross.AddChild(profile);
            profile.IsSpec = false;
            profile.NumOfMaxModules = cross.Db.PlintCountInColumn;
            // The slot index is formatted into the localized profile name, so the visible name
            // follows SlotNumber.
            profile.DescriptionName = string.Format(LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.ScsProfileName), index);
            profile.SlotNumber = index;
            // Saved last, so the stored profile already has its owner, slot and name.
            profile.SaveMe();
        }
    }
}

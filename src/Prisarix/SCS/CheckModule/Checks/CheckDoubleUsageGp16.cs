/*
 * Looks for port numbers claimed by more than one connection on the same panel or phone-cross
 * profile. Check visits every switch panel of every distribution shell, then every profile of
 * every phone cross. Both helpers expand each connection into the range of numbers it occupies,
 * from its start for its count, and collect those numbers in a list. The first number already in
 * the list ends the helper with one error, so each panel or profile adds exactly one success or
 * one error.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <summary>
    /// Проверка на повторное использование портов в соединениях
    /// </summary>
    internal sealed class CheckDoubleUsageGp16 : ScsBaseCheck
    {
        /// <inheritdoc />
        public CheckDoubleUsageGp16(IAcadNet net) : base(net)
        {
            Text        = ScsCoreLocalizationDictionary.ПовторноеИспользованиеПортов.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.НетБолееОдногоРазаПодключаемыхПортовПанели_стойки.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (ScsShellDistr shell in AcadNet.GetNodes<ScsShellDistr>())
            {
                // OfType drops panels of other kinds, so only switch panels are checked.
                var switchPanels = shell.PanelList.OfType<ScsSwitchPanel>();

                foreach(ScsSwitchPanel panel in switchPanels)
                    CheckPanel(panel);
            }

            var phoneCrosses = AcadNet.GetNodes<ScsPhoneCross>();

            foreach (var cross in phoneCrosses)
            {
                foreach (var profile in cross.ProfileList)
                    CheckProfile(profile);
            }
        }

        /// <summary>
        /// Проверка профиля на дублирование
        /// </summary>
        /// <param name="profile">профиль МТС</param>
        private void CheckProfile(ScsPhoneProfile profile)
        {
            // Numbers are collected per profile, so the same plint number in two different
            // profiles is not a clash.
            List<int> usingPlints = new List<int>();
            foreach (var port in profile.OwnPortList)
            {
                // A port starting at plint 3 with 2 used plints covers 3 and 4. A UsingPlints of
                // zero or less gives an empty range and claims nothing.
                for (int i = port.StartPlint; i < port.UsingPlints + port.StartPlint; i++)
                {
                    if (!usingPlints.Contains(i))
                    {
                        usingPlints.Add(i);
                        continue;
                    }

                    // The message names the port's parent and the port's MainOwner and points at
                    // that owner. The clashing number itself is not reported.
                    CaeCheckErrorObj errorObj = new CaeCheckErrorObj(
                        string.Format(ScsCoreLocalizationDictionary.ИспользованиеПортовВСоединенияхДублируютсяВПрофиле__0___Кросса__1__.GetLocalizedString(), port.ParentObject.TitleName, port.MainOwner.TitleName));
                    errorObj.AddErrorObj(port.MainOwner);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    // Returning stops the whole profile at its first clash, so a profile with
                    // several clashes still yields a single error and no success.
                    return;
                }
            }

            CountSuccObject++;
        }

        /// <summary>
        /// Проверка панели на дублирование
        /// </summary>
        /// <param name="panel">панель на шкафу</param>
        private void CheckPanel(ScsSwitchPanel panel)
        {
            // As with profiles, the list is per panel, so equal port numbers on different panels
            // never clash.
            List<int> usingPorts = new List<int>();
            foreach (ScsGroupPort port in panel.OwnPortList)
            {
                // StartPort 10 with UsingPorts 3 covers 10, 11 and 12, so another connection
                // starting at 12 in the same panel clashes.
                for (int i = port.StartPort; i < port.UsingPorts + port.StartPort; i++)
                {
                    if (!usingPorts.Contains(i))
                    {
                        usingPorts.Add(i);
                        continue;
                    }

                    CaeCheckErrorObj errorObj = new CaeCheckErrorObj(
                        string.Format(ScsCoreLocalizationDictionary.ИспользованиеПортовВСоединенияхДублируютсяВПанели__0___Шкафа__1__.GetLocalizedString(), panel.TitleName, panel.ParentObject.TitleName));
                    // The error points at the panel's parent object, not at the panel or the group
                    // port.
                    errorObj.AddErrorObj(panel.ParentObject);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    return;
                }
            }

            CountSuccObject++;
        }


    }
}

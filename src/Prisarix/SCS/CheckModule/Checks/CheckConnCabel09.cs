/*
 * Compares the medium type of the cords used in connections with the type of the port or panel
 * they attach to. Check walks every port in the net and dispatches by runtime type: group ports go
 * to CheckGroupPort and plain ports go to CheckWpPort. Any other IScsPort is skipped and counted
 * nowhere. A group port is judged once per cord against its switch panel's port type, so one group
 * port can add several successes and errors. A plain port is judged once against its single
 * UsingCord.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <summary>
    /// Проверка корректности кабелей коммутации
    /// </summary>
    internal sealed class CheckConnCabel09 : ScsBaseCheck
    {
        /// <inheritdoc />
        public CheckConnCabel09(IAcadNet net) : base(net)
        {
            Text        = ScsCoreLocalizationDictionary.СоответствиеИсполь_гоКабеля_медь_оптика_.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.ПроверкаТого_ЧтоИспользуемыйКабельВСоединенииПодходитПоТипу_медь_оптика__.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (IScsPort port in AcadNet.GetNodes<IScsPort>())
            {
                if (port is ScsGroupPort)
                    CheckGroupPort(port as ScsGroupPort);
                else if (port is ScsPort)
                    CheckWpPort(port as ScsPort);
            }
        }

        /// <summary>
        /// Проверяет соответствие типов порта и объекта
        /// </summary>
        /// <param name="groupPort">групповой порт</param>
        private void CheckGroupPort(IScsPort groupPort)
        {
            // The as-cast yields null for a missing parent or a parent of another kind, and the
            // pattern then returns without touching either counter.
            if ((groupPort.ParentObject as ScsSwitchPanel) is not { } panel)
                return;

            foreach (var cordForTranslation in groupPort.UsingCords)
            {
                // The cast requires every UsingCord of a group port to be a ScsCord, otherwise it
                // throws. The medium comes from the cord's database record and is compared with
                // the medium of the panel's port type.
                CordTypeEnum cordType = ((ScsCord)cordForTranslation.UsingCord).Db.EnvType;
                CordTypeEnum shellType = panel.PortType.EnvType;

                if (cordType == shellType)
                {
                    CountSuccObject++;
                    continue;
                }

                CaeCheckErrorObj errorObj = new CaeCheckErrorObj(
                    string.Format(ScsCoreLocalizationDictionary.ТипКабеляНеСовпадаетСТипомПанели_Шкаф___0__Панель___1__Соединение___2__.GetLocalizedString(),
                    panel.ParentObject.TitleName, 
                    panel.TitleName,
                    groupPort.TitleName));
                // The error points at the panel's parent object, whose title is the first message
                // argument, not at the group port or the panel.
                errorObj.AddErrorObj(panel.ParentObject);
                ErrorList.Add(errorObj);
                CountErrorObject++;
            }
        }

        /// <summary>
        /// Проверяет соответствие типов порта и объекта
        /// </summary>
        /// <param name="port">Порт</param>
        private void CheckWpPort(ScsPort port)
        {
            // For a plain port the expected medium is the port's own PortType. It is compared with
            // the database medium of the port's single UsingCord.
            CordTypeEnum cordType = port.PortType.EnvType;

            if (port.UsingCord.Db.EnvType != cordType)
            {
                CaeCheckErrorObj errorObj = new CaeCheckErrorObj(
                    string.Format(ScsCoreLocalizationDictionary.ТипКабеляНеСовпадаетСТипомПорта___0___1___2_.GetLocalizedString(),
                        GetName(port.MainOwner),
                        port.ParentObject.TitleName,
                        port.TitleName));
                // As in AllIScsPortConToShell0304, the error points at MainOwner, whose name comes
                // from GetName, so workplaces appear under their mark.
                errorObj.AddErrorObj(port.MainOwner);
                ErrorList.Add(errorObj);
                CountErrorObject++;
                return;
            }

            CountSuccObject++;
        }
    }
}

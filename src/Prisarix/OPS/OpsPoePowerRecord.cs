using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS {
    /// <summary> Запись с информацией об устройстве PoE. </summary>
    /// <remarks> Класс содержит информацию об устройстве PoE и его подключенные устройства. </remarks>
    [OpsPoeSubDevicePowerTable(Text = OpsCoreLocalizationDictionary.PoeОборудование)]
    public sealed class OpsPoeDeviceRecord {
        private readonly IOpsPoeSupportDevice _opsPoeDevice;

        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoeDeviceRecord"/>.</summary>
        /// <param name="opsPoeDevice">Устройство с поддержкой PoE.</param>
        public OpsPoeDeviceRecord(IOpsPoeSupportDevice opsPoeDevice) {
            Guard.ThrowIf.Argument.IsNull(opsPoeDevice, nameof(opsPoeDevice));

            _opsPoeDevice = opsPoeDevice;
        }

        /// <summary> Наименование подключенного устройства.</summary>
        [OpsPoePowerTableField(Text = PlatformLocalizationDictionary.Наименование)]
        public string Label => _opsPoeDevice.DbDeviceName;

        /// <summary> Количество подключенных устройств с поддержкой PoE.</summary>
        /// <remarks> Данное устройство всегда с поддержкой PoE, следовательно, равно 1.</remarks>
        [OpsPoePowerTableField(Text = PlatformLocalizationDictionary.Количество)]
        public double Count => 1;

        /// <summary> Потребляемая мощность подключенного устройства, Вт.</summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.МощностьPoE)]
        public double PoePower => _opsPoeDevice.PoePower;

        /// <summary> Суммарная потребляемая мощность устройства, Вт.</summary>
        /// <remarks> Суммарная мощность подключенных устройств с поддержкой PoE плюс потребление мощности устройства.</remarks>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.МощьностьОборудованияPoE)]
        public double SumPower => _opsPoeDevice.PoePower;
    }

    /// <summary> Запись с информацией о контроллере ПТК ОПС. </summary>
    [OpsPoePowerTable(Text = OpsCoreLocalizationDictionary.ЗаписьТаблицыОтчетаВидеонаблюдения)]
    [DocSubPattern(SchemaName = SchemaSubDeviceName, Text = OpsCoreLocalizationDictionary.СтруктураОборудования)]
    [DocSubPattern(SchemaName = SchemaSummaryName, Text = OpsCoreLocalizationDictionary.PoeSummary)]
    public sealed class OpsPoePowerRecord {
        /// <summary> Имя схемы для блоков по отдельным PoE устройствам.</summary>
        public const string SchemaSubDeviceName = "PoePowerSubDeviceSchema";
        /// <summary> Имя схемы для блоков по суммарному электропитанию устройств.</summary>
        public const string SchemaSummaryName = "PoePowerSummarySchema";

        // список подключенных поддерживающих PoE
        private readonly List<OpsPoeDeviceRecord> _poeDevices = [];

        // список для вывода в таблицу сводки по мощности
        private readonly List<OpsPoePowerSummaryRecord> _summaryRecords = [];

        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoePowerRecord"/>.</summary>
        /// <param name="controllerDevice">Устройство с поддержкой PoE.</param>
        public OpsPoePowerRecord(IOpsController controllerDevice) {
            Guard.ThrowIf.Argument.IsNull(controllerDevice, nameof(controllerDevice));

            // имя оболочки
            var shellLabel = GetShellLabel(controllerDevice);

            // имя устройства
            var deviceLabel = controllerDevice.Label;

            // имя объекта в БД
            var dbName = controllerDevice.Db.DbName;

            // The shell prefix is left out when no ОПС or СДС parent shell exists, giving "device
            // (dbName)".
            Label = string.IsNullOrEmpty(shellLabel)
                ? $"{deviceLabel} ({dbName})"
                : $"{shellLabel} : {deviceLabel} ({dbName})";

            // получаем список сокетов с поддержкой PoE
            var slots = controllerDevice.GetSlotSockets().Where(s => s.IsPoE).ToList();

            // SumPoe is the controller's total PoE budget taken from the database record;
            // ReservedPoe is derived from it once all sockets are summed.
            SumPoe = controllerDevice.Db.PoePower;

            foreach (var slot in slots) {
                // проверяем наличие подключенных устройств, у которых поддерживается питание по PoE
                foreach (var socket in slot.GetSlaveSockets()) {
                    // добавляем подключенные устройства с поддержкой PoE
                    AddDevice(socket);
                }
            }

            // Must run after the socket loop; example: a 120 W budget with 95 W drawn leaves 25 W,
            // which is negative when the budget is exceeded.
            ReservedPoe = SumPoe - SumDevicesPoe;

            // пополняем записи в таблице сводки
            _summaryRecords.Add(new OpsPoePowerSummaryRecord(OpsCoreLocalizationDictionary.ОбщаяМощностьВт.GetLocalizedString(), SumDevicesPoe));
            // The summary rows take the values at construction; later changes through the public
            // setters do not update them.
            _summaryRecords.Add(new OpsPoePowerSummaryRecord(OpsCoreLocalizationDictionary.РезервнаяМощностьВт.GetLocalizedString(), ReservedPoe));
        }

        /// <summary> Возвращает значение указывающее есть ли поддержка PoE.</summary>
        public bool IsPoE => _poeDevices.Count > 0;

        /// <summary> Генерирует имя оболочки для его дальнейшей обработки, если оболочек несколько.</summary>
        private string GetShellLabel(IAcadObject controllerDevice) {
            // для ОПС
            if (controllerDevice.GetParent<IOpsShell>() is IOpsShell opsShell) {
                return opsShell.Label;
            }

            // для СДС
            if (controllerDevice.GetParent<Prisarix.SCS.IScsShell>() is Prisarix.SCS.IScsShell scsShell) {
                return scsShell.Label;
            }

            // Neither shell kind was found, so the caller drops the prefix from the label.
            return string.Empty;
        }

        /// <summary> Добавляет устройство в список подключенных с PoE.</summary>
        /// <param name="deviceSlot">Слот устройства.</param>
        private void AddDevice(IOpsSlotSocket deviceSlot) {
            // Если это не устройство, а слот без устройства возвращаемся
            if (deviceSlot.GetParent<IOpsPoeSupportDevice>() is not IOpsPoeSupportDevice device) {
                return;
            }

            // Если PoE не поддерживается
            if (!device.IsPoE) {
                // Devices without PoE draw nothing from the budget and get no row.
                return;
            }

            // добавляем потребляемую мощность в суммарные устройства
            SumDevicesPoe += device.PoePower;

            // добавляем устройство с PoE ко всем сетевым устройствам с PoE
            _poeDevices.Add(new OpsPoeDeviceRecord(device));
        }

        /// <summary> Имя устройства к которому подключен список поддерживающих PoE устройств.</summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.ОбъектPoE)]
        public string Label { get; }

        /// <summary> Общая создаваемая устройством PoE мощность, Вт. </summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.МощностьPoE)]
        public double SumPoe { get; }

        /// <summary> Общая потребленная устройствами с поддержкой PoE мощность, Вт. </summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.МощьностьОборудованияPoE)]
        public double SumDevicesPoe { get; set; }

        /// <summary> Доступная резервная мощности PoE, Вт. </summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.РезервнаяМощность)]
        public double ReservedPoe { get; set; }

        /// <summary> Количество устройств с поддержкой PoE.</summary>
        /// <remarks> Данное устройство всегда с поддержкой PoE, следовательно, равно 1.</remarks>
        [OpsPoePowerTableField(Text = PlatformLocalizationDictionary.Количество)]
        public double Count => 1;

        /// <summary> Список устройств PoE.</summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.СтруктураОборудования)]
        public IList DeviceList => _poeDevices;

        /// <summary> Общие сведения по PoE.</summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.PoeSummary)]
        public IList SummaryList => _summaryRecords;
    }

    /// <summary> Запись с общей информацией о состоянии PoE.</summary>
    [OpsPoePowerSummaryTable(Text = OpsCoreLocalizationDictionary.PoeSummary)]
    public sealed class OpsPoePowerSummaryRecord {
        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoePowerSummaryRecord"/>.</summary>
        public OpsPoePowerSummaryRecord(string label, double poePower) {
            Guard.ThrowIf.Argument.IsNull(label, nameof(label));

            Label = label;
            PoePower = poePower;
        }

        /// <summary> Наименование параметра электропитания PoE.</summary>
        [OpsPoePowerTableField(Text = PlatformLocalizationDictionary.Наименование)]
        public string Label { get; }

        /// <summary> Значение мощности PoE.</summary>
        [OpsPoePowerTableField(Text = OpsCoreLocalizationDictionary.МощностьPoE)]
        public double PoePower { get; }
    }
}

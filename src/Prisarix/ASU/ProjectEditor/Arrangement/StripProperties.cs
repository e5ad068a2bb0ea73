using System.ComponentModel;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Свойства выбранной полосы в сетке: материал, размер, положение, юнит и участие в спецификации.</summary>
    public sealed class StripProperties : ICatalogDevicePicker
    {
        private readonly ArrangedStrip _strip;
        private readonly PartEditing _editing;

        /// <summary>Свойства выбранной полосы: её материал, размер, ориентация и расположение с адресом.</summary>
        /// <param name="strip">Полоса.</param>
        /// <param name="editing">Редактор расстановки: по нему полоса получает родителя и перемещается.</param>
        public StripProperties(ArrangedStrip strip, PartEditing editing)
        {
            Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
            Guard.ThrowIf.Argument.IsNull(editing, nameof(editing));

            _strip = strip;
            _editing = editing;
        }

        /// <summary>Материал полосы: устройство из базы.</summary>
        [PropertyOrder(0)]
        [Property(Text = PlatformLocalizationDictionary.КодРазработки, EditorType = typeof(CatalogDeviceEditor), TypeConverter = typeof(StripMaterialConverter))]
        public IDbObject? Material
        {
            get => _strip.Material;
            set
            {
                // Picking the current material or clearing it does nothing. Only a refused change
                // gets past this point.
                if (value is not null && !_strip.IsOf(value) && !_editing.Arrangements.SetMaterial(_strip.Placement, value))
                {
                    // A warning is shown only for a strip on a rack; other refusals pass silently.
                    if (_strip.Kind.Field.HasValue)
                        _editing.Dialogs.ShowWarning(SpanRefusal(Unit, _strip.Accessory.UnitsOf(value)));
                }
            }
        }

        /// <summary>Длина полосы, мм.</summary>
        [PropertyOrder(1)]
        [Property(Text = AsuDbLocalizationDictionary.Длина)]
        [DynamicPropertyFilter(typeof(OnPlate))]
        public double Length
        {
            get => ShownMillimetres.Of(_strip.Placement.Length);
            set
            {
                // Only an edit that changes the shown value reaches SetLength. The limit named in
                // the warning is fixed at 10000.
                if (!ShownMillimetres.Same(value, Length) && !_editing.Arrangements.SetLength(_strip.Placement, value))
                    _editing.Dialogs.ShowWarning(string.Format(LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.РазмерВнеПределов_0), 10000d));
            }
        }

        /// <summary>Вертикальное расположение полосы.</summary>
        [PropertyOrder(2)]
        [Property(Text = AsuDbLocalizationDictionary.ВертикальноеРасположение)]
        [DynamicPropertyFilter(typeof(OnPlate))]
        public bool Vertical
        {
            get => _strip.Placement.Vertical;
            set
            {
                // SetVertical is tried first; a refusal warns only when the value actually differs
                // from the current one.
                if (!_editing.Arrangements.SetVertical(_strip.Placement, value) && value != _strip.Placement.Vertical)
                    _editing.Dialogs.ShowWarning(SurfaceTexts.RailWithDevices(_strip.Side));
            }
        }

        /// <summary>Положение полосы по горизонтали, мм.</summary>
        [PropertyOrder(3)]
        [Property(Text = AsuDbLocalizationDictionary.ГоризонтальноеРасположение)]
        [DynamicPropertyFilter(typeof(OnPlate))]
        public double X
        {
            get => ShownMillimetres.Of(_strip.Placement.X);
            set
            {
                // Move takes the current Y as the second coordinate, so only X changes.
                if (!ShownMillimetres.Same(value, X))
                    _editing.Arrangements.Move(_strip.Placement, value, _strip.Placement.Y);
            }
        }

        /// <summary>Положение полосы по вертикали, мм.</summary>
        [PropertyOrder(4)]
        [Property(Text = AsuDbLocalizationDictionary.Высота)]
        [DynamicPropertyFilter(typeof(OnPlate))]
        public double Z
        {
            // Placement.Y is shown to the user as the height Z.
            get => ShownMillimetres.Of(_strip.Placement.Y);
            set
            {
                if (!ShownMillimetres.Same(value, Z))
                    _editing.Arrangements.Move(_strip.Placement, _strip.Placement.X, value);
            }
        }

        /// <summary>Номер первого юнита, занятого полосой на стойке.</summary>
        [PropertyOrder(5)]
        [Property(Text = AsuProjectEditorLocalizationDictionary.Юнит)]
        [DynamicPropertyFilter(typeof(InRack))]
        public int Unit
        {
            get => _strip.Placement.RackUnit;
            set
            {
                // A unit below 1 gets its own message; any other refusal is explained by the
                // strip's span in units.
                if (value != Unit && !_editing.Arrangements.SetUnit(_strip.Placement, value))
                    _editing.Dialogs.ShowWarning(value < 1 ? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НомерЮнитаОтОдного) : SpanRefusal(value, RackUnits.Of(_strip.Thickness)));
            }
        }

        /// <summary>Входит ли полоса в спецификацию.</summary>
        [PropertyOrder(99)]
        [Property(Text = PlatformLocalizationDictionary.ВСпецификации)]
        public bool InSpecification
        {
            get => !_strip.Placement.ExcludedFromSpecification;
            set => _editing.Arrangements.SetInSpecification(_strip.Placement, value);
        }

        /// <summary>Выбор полосы того же вида, с текущим материалом.</summary>
        public IDbObject? PickDevice() => _editing.Dialogs.PickStrip(_strip.Accessory, _strip.Material);

        /// <summary>Причина, по которой полоса не встала на указанные юниты.</summary>
        private string SpanRefusal(int first, int units)
        {
            // If the strip does not fit in the rack field, that is the reason given; otherwise the
            // units are taken to be occupied.
            if (_strip.Kind.Field is { } field && !field.Holds(new(first, units)))
                return string.Format(LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ПолосаНеПомещается_0_1_2), units, first, field.Units);

            // The range shown is inclusive: a strip of 2 units starting at 5 gives "5–6".
            return string.Format(LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ЮнитыЗаняты_0_1), first, first + units - 1);
        }

        /// <summary>Длина, ориентация и положение — только у полосы, размер которой можно менять.</summary>
        public sealed class OnPlate : IFilterPropertyProvider
        {
            private readonly StripProperties _properties;

            /// <summary>Фильтр свойств полосы на сторонах и рейках панели.</summary>
            /// <param name="properties">Страница полосы: по ней решается, виден ли этот набор.</param>
            public OnPlate(StripProperties properties)
            {
                Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));

                _properties = properties;
            }

            /// <inheritdoc />
            public bool Visible => _properties._strip.Kind.StripsResize;
        }

        /// <summary>Номер юнита — только у полосы на стойке.</summary>
        public sealed class InRack : IFilterPropertyProvider
        {
            private readonly StripProperties _properties;

            /// <summary>Фильтр номера юнита полос на стойке.</summary>
            /// <param name="properties">Страница полосы: по ней решается, виден ли этот набор.</param>
            public InRack(StripProperties properties)
            {
                Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));

                _properties = properties;
            }

            /// <inheritdoc />
            public bool Visible => _properties._strip.Kind.Field.HasValue;
        }
    }
}

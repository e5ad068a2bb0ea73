/*
 * Lets the user override the IFC mapping of one type: an object type, then either a special type
 * or an enum value, never both. Each setter writes the whole current selection back to the types
 * service at once. It then raises change notifications for every property that depends on the
 * change. Option lists for special types and enum values come from the service entry whose
 * ObjectType equals the current selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.Project.Ifc
{
    public sealed class Ifc4TypeUserSetupViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Fixed source type whose mapping is edited; every save is keyed by it.
        /// </summary>
        private readonly Type _cwType;
        private Type? _ifcObjectType;
        private Type? _ifcSpecialType;
        private string? _ifcIfcSpecialTypeValue;
        private readonly IIfcTypesService _typesService;

        public Ifc4TypeUserSetupViewModel(
            Type cwType,
            Type? ifcObjectType,
            Type? ifcSpecialType,
            IIfcTypesService typesService,
            string? ifcIfcSpecialTypeValue = null)
        {
            Guard.ThrowIf.Argument.IsNull(cwType);
            Guard.ThrowIf.Argument.IsNull(typesService);

            _cwType = cwType;
            _ifcObjectType = ifcObjectType;
            _ifcSpecialType = ifcSpecialType;
            _ifcIfcSpecialTypeValue = ifcIfcSpecialTypeValue;
            _typesService = typesService;
        }

        //Идея, что юзер может сам менять типы, так как возможно он знает, что класс идёт не как сподозревается, а как-то иначе

        public IEnumerable<Type> IfcTypes =>
            _typesService.IfcTypes.Select(t => t.ObjectType);

        /// <summary>
        /// First throws when the service lists no entry whose ObjectType equals the current
        /// ObjectType, for instance while nothing is selected.
        /// </summary>
        public IEnumerable<Type> IfcSpecialTypes =>
            _typesService.IfcTypes.First(t => t.ObjectType == ObjectType).Types;

        public Type? ObjectType
        {
            get => _ifcObjectType;
            set
            {
                // Choices are kept only when the same object type is assigned again; the setter
                // still saves and notifies in that case.
                if (_ifcObjectType != value)
                {
                    _ifcSpecialType = null;
                    _ifcIfcSpecialTypeValue = null;
                }
                _ifcObjectType = value;
                // A special type and value belonging to the previous object type are cleared
                // before saving.
                _typesService.SetIfcTypeInfoFromIfc4(_cwType, _ifcObjectType, _ifcSpecialType, _ifcIfcSpecialTypeValue);
                // Both option lists depend on ObjectType, so their notifications are raised too,
                // letting bound lists reload.
                OnPropertyChanged();
                OnPropertyChanged(nameof(SpecialType));
                OnPropertyChanged(nameof(IfcSpecialTypeValue));
                OnPropertyChanged(nameof(IfcSpecialTypes));
                OnPropertyChanged(nameof(IfcSpecialTypeValues));
            }
        }

        public Type? SpecialType
        {
            get => _ifcSpecialType;
            set
            {
                // A special type excludes an enum value: the value is cleared and saved as null.
                _ifcSpecialType = value;
                _ifcIfcSpecialTypeValue = null;
                _typesService.SetIfcTypeInfoFromIfc4(_cwType, _ifcObjectType, _ifcSpecialType, null);
                OnPropertyChanged();
                OnPropertyChanged(nameof(IfcSpecialTypeValue));
            }
        }


        /// <summary>
        /// Reads EnumValues from the same entry as IfcSpecialTypes and throws under the same
        /// condition.
        /// </summary>
        public IEnumerable<string> IfcSpecialTypeValues =>
            _typesService.IfcTypes.First(t => t.ObjectType == ObjectType).EnumValues;

        public string? IfcSpecialTypeValue
        {
            get => _ifcIfcSpecialTypeValue;
            set
            {
                // Mirror of SpecialType: choosing an enum value clears the special type and saves
                // it as null.
                _ifcIfcSpecialTypeValue = value;
                _ifcSpecialType = null;
                _typesService.SetIfcTypeInfoFromIfc4(_cwType, _ifcObjectType, null, _ifcIfcSpecialTypeValue);
                OnPropertyChanged();
                OnPropertyChanged(nameof(SpecialType));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

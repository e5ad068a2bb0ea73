/*
 * Groups the AcadUtilityUnit children of this node under a name and feeds them into specification
 * reports. The name is both the node title and the ToString result. RefreshUtilitiesLabel rebuilds
 * the combined designation from the units' titles. The set is always in the specification, reports
 * a database id of -1, and allows no structural edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Objects.Sets
{
    public class AcadUtilitySet : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider
    {
        public const int Version = 3;

        public AcadUtilitySet(IAcadNet net) : base(net)
        {

        }

        /// <summary>
        /// Starts as the localized default name but, unlike the Name setter, does not set
        /// TitleName.
        /// </summary>
        string _name = CaeModelLocalizationDictionary.UtilitySet.GetLocalizedString();

        [UgoProperty]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                TitleName = value;
            }
        }

        /// <summary>
        /// Условное обозначение.
        /// </summary>
        [UgoProperty]
        public string UtilityString { get; set; } = string.Empty;

        /// <summary>
        /// Builds a new list on every read, so editing the returned list changes neither the
        /// children nor their titles.
        /// </summary>
        public List<string> UtilityNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (AcadUtilityUnit utilityUnit in Utilities)
                    names.Add(utilityUnit.TitleName);

                return names;
            }
        }

        /// <summary>
        /// Количество.
        /// </summary>
        public double SpecCount { get; set; } = 1;

        /// <summary>
        /// Линии коммуникаций.
        /// </summary>
        public List<AcadUtilityUnit> Utilities => GetChildren<AcadUtilityUnit>();

        bool IStructureCompose.IsCanAddToObj => false;

        bool IStructureCompose.IsCanRemoveObj => false;

        bool IStructureCompose.IsCanUpObj => false;

        bool IStructureCompose.IsCanDownObj => false;

        /// <summary>
        /// Типы категории системы.
        /// </summary>
        /// <returns>Типы.
        /// </returns>
        public virtual List<Type> GetUtilityTypes() => new List<Type>();

        /// <summary>
        /// Database type the set is stored as: by default the type of the class's DbMapType attribute.
        /// </summary>
        public virtual Type GetDbUtilitySetType() =>
            GetType().GetCustomAttributes(typeof(DbMapTypeAttribute), true).OfType<DbMapTypeAttribute>().FirstOrDefault()?.DbType;

        /// <summary>
        /// Возвращает картику для объекта.
        /// </summary>
        public override Enum Image => Prisarix.Acad.Images.AcadProject;


        /// <summary>
        /// Обновление общего ус.обозначения.
        /// </summary>
        public void RefreshUtilitiesLabel()
        {
            // Reads Utilities once, because each access calls GetChildren again.
            List<AcadUtilityUnit> units = Utilities;
            string lNumbers = string.Empty;

            foreach (AcadUtilityUnit unit in units)
            {
                // Titles are joined with line breaks: units titled A, B and C give "A\nB\nC", and
                // no units give an empty string.
                if (lNumbers != string.Empty)
                    lNumbers += "\n";

                lNumbers += unit.TitleName;
            }

            UtilityString = lNumbers;
        }


        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Возвращает список элементов объекта. (для расчета спецификации)
        /// </summary>
        public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var utilities = Utilities;

            List<IDbSpecificationObject> elements = new List<IDbSpecificationObject>();
            // Every unit inherits this set's markers where its own are empty, and this happens
            // before filtering, so ShowObject judges each unit with those inherited markers.
            utilities.ForEach(u => u.CopyMarkersFromObjectIfEmpty(this));
            // Units the filter hides contribute nothing, and each shown unit adds its own report
            // objects rather than itself.
            foreach (var utility in utilities.Where(specFiltersInfo.ShowObject))
            {
                elements.AddRange(utility.GetChildReportObjects(specFiltersInfo));
            }

            return elements;
        }

        /// <summary>
        /// Спецификация.
        /// </summary>
        public bool IsSpec
        {
            // Always true; the setter ignores its value.
            get => true;
            set
            {

            }
        }

        int IDbIdProvider.DbId
        {
            // Always -1 and writes are ignored, so the set never stores an id of its own.
            get => -1;
            set
            {

            }
        }
    }
}

/*
 * Builds one row of a cable register from the objects a cable runs between and from three parallel
 * text lists that describe the cable supports along its route. The constructor can collapse
 * repeated supports before it stores those lists. All other values are read-only views computed on
 * demand from Consumer, ObjectFrom and ObjectTo, so they change as soon as those references
 * change. Subclasses decide where ObjectFrom, ObjectTo and the labelled owners come from, and
 * every "from" and "to" label, comment and room is derived through them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.ReportGenerator;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Запись в справочнике по кабелям, которая получает данные из кабелей (алгоритмы) или вручную заполняется при помощи трасс.
    /// </summary>
    public abstract class ElCableDicRecordBase
    {
        /// <summary>
        /// Merging happens only when all three lists are non-empty and aggregation is requested;
        /// otherwise the strings are stored unchanged, null included. The merged output keeps the
        /// ";\r\n" separator, so both paths yield text of the same shape.
        /// </summary>
        protected ElCableDicRecordBase(string traceCanalsName, string traceCanalsLength, string traceCanalSizes, bool aggregateSameCableSupports)
        {
            if (!string.IsNullOrEmpty(traceCanalsName) && !string.IsNullOrEmpty(traceCanalsLength) && !string.IsNullOrEmpty(traceCanalSizes) && aggregateSameCableSupports)
            {
                // Example: names "A;\r\nA;\r\nB", lengths "2;\r\n3;\r\n4" and sizes all "S" give
                // two entries, A with length 5 and B with length 4.
                IReadOnlyDictionary<TraceCanalInfo, TraceCanalInfo> traceCanals = MergeTraceCanals(traceCanalsName, traceCanalsLength, traceCanalSizes);

                // All three lists are rebuilt from the same value sequence, so the i-th name,
                // length and size still describe the same support.
                TraceCanalsName = string.Join(";\r\n", traceCanals.Values.Select(t => t.Name));
                TraceCanalsLength = string.Join(";\r\n", traceCanals.Values.Select(t => t.Length));
                TraceCanalSizes = string.Join(";\r\n", traceCanals.Values.Select(t => t.Size));
            }
            else
            {
                TraceCanalsName = traceCanalsName;
                TraceCanalsLength = traceCanalsLength;
                TraceCanalSizes = traceCanalSizes;
            }
        }

        /// <summary>
        /// Splits the three lists on ";\r\n" and pairs the items by index. Supports with the same
        /// name and size become one entry whose length is the sum of their lengths. Each key and
        /// its value are the same instance, which lets the stored entry be updated in place.
        /// </summary>
        protected IReadOnlyDictionary<TraceCanalInfo, TraceCanalInfo> MergeTraceCanals(string traceCanalsName, string traceCanalsLength, string traceCanalSizes)
        {
            string[] names = traceCanalsName.Split(new[] { ";\r\n" }, StringSplitOptions.None);
            string[] lengths = traceCanalsLength.Split(new[] { ";\r\n" }, StringSplitOptions.None);
            string[] sizes = traceCanalSizes.Split(new[] { ";\r\n" }, StringSplitOptions.None);
            // Lists with different item counts cannot be paired, so the method throws
            // ArgumentException showing the counts.
            if (names.Length != lengths.Length || names.Length != sizes.Length)
            {
                throw new ArgumentException($"{names.Length} != {lengths.Length} " +
                    $"|| {names.Length} != {sizes.Length}");
            }

            var dictionary = new Dictionary<TraceCanalInfo, TraceCanalInfo>();
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                string length = lengths[i];
                string size = sizes[i];
                // The length text is parsed here, so a non-numeric length makes the whole merge
                // throw rather than skip the item.
                var traceCanalInfo = new TraceCanalInfo(name, length, size);
                // A duplicate is found by name and size only; its length plays no part in
                // matching.
                if (!dictionary.TryGetValue(traceCanalInfo, out TraceCanalInfo resultInfo))
                {
                    resultInfo = traceCanalInfo;
                    dictionary.Add(traceCanalInfo, resultInfo);
                }
                else
                {
                    // resultInfo is the stored first occurrence, so the later item's length is
                    // added to it and the new instance is dropped. If the first occurrence had an
                    // empty length, its length stays null and is still shown as "-".
                    resultInfo.IncreaseLength(length);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// CableRegisterField gives each exposed value a caption and a category taken from the
        /// localization dictionaries.
        /// </summary>
        [CableRegisterField(Text = WireCommonLocalizationDictionary.Протяженность, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual double Length { get; set; }

        /// <summary> Потреботель, по которому формируется запись </summary>
        public IAcadObject Consumer { get; set; }

        [CableRegisterField(Text = WireCommonLocalizationDictionary.Обозначение_ТО_потребителя, Category = ElectricaCoreLocalizationDictionary.ПараметрыТО_Потребителя)]
        public virtual string ConsumerDeviceComment
        {
            get
            {
                // No consumer is shown as "-". A consumer that is neither a fider nor labelled is
                // shown as an empty string.
                if (Consumer == null)
                {
                    return "-";
                }

                // The fider test runs before the ILabeledObject test, so a fider reports its user
                // description even if it is also labelled.
                if (Consumer is ElFider fider)
                {
                    return fider.UserDescription;
                }

                if (!(Consumer is ILabeledObject labeledObject))
                {
                    return string.Empty;
                }

                return labeledObject.Comment;
            }
        } 

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ПозицияТО_ПозицияПотребителя, Category = ElectricaCoreLocalizationDictionary.ПараметрыТО_Потребителя)]
        public virtual string ConsumerDevice
        {
            // Uses the same order as ConsumerDeviceComment, but a consumer that is neither a fider
            // nor labelled falls back to its title name instead of an empty string.
            get
            {
                if (Consumer == null)
                {
                    return "-";
                }

                if (Consumer is ElFider fider)
                {
                    return fider.GroupFiderName;
                }

                if (Consumer is ILabeledObject labeledObject)
                {
                    return labeledObject.Marking;
                }

                return Consumer.TitleName;
            }
        }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ПомещениеТО_Потребителя, Category = ElectricaCoreLocalizationDictionary.ПараметрыТО_Потребителя)]
        public RoomContour ConsumerRoom
        {
            // The rooms for the consumer and both ends are resolved by GetObjRoom; a missing
            // object yields null rather than a placeholder.
            get { return GetObjRoom(Consumer); }
        }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ПомещениеОТ, Category = ElectricaCoreLocalizationDictionary.ПараметрыОт)]
        public RoomContour RoomFrom
        {
            get { return GetObjRoom(ObjectFrom); }
        }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ПомещениеДО, Category = ElectricaCoreLocalizationDictionary.ПараметрыДо)]
        public RoomContour RoomTo
        {
            get { return GetObjRoom(ObjectTo); }
        }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.МаркировкаФидера, Category = ElectricaCoreLocalizationDictionary.ПараметрыОт)]
        public virtual string MarkingFrom
        {
            // Only a CaeFider end has a fider marking; any other object, or none, yields null.
            get { return (ObjectFrom as CaeFider)?.Label; }
        }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.МаркировкаФидера, Category = ElectricaCoreLocalizationDictionary.ПараметрыДо)]
        public virtual string MarkingTo
        {
            get { return (ObjectTo as CaeFider)?.Label; }
        }

        [CableRegisterField(Text = WireCommonLocalizationDictionary.Комментарий, Category = ElectricaCoreLocalizationDictionary.ПараметрыОт)]
        public virtual string ObjectFromComment
        {
            get
            {
                // Without a labelled owner, the end object's title name stands in, and an absent
                // end yields an empty string. ObjectToComment and both label properties follow the
                // same rule.
                if (MarkingObjectFrom == null)
                {
                    return ObjectFrom != null ? ObjectFrom.TitleName : string.Empty;
                }

                return MarkingObjectFrom.Comment;
            }
        }

        [CableRegisterField(Text = WireCommonLocalizationDictionary.Комментарий, Category = ElectricaCoreLocalizationDictionary.ПараметрыДо)]
        public virtual string ObjectToComment
        {
            get
            {
                if (MarkingObjectTo == null)
                {
                    return ObjectTo != null ? ObjectTo.TitleName : string.Empty;
                }

                return MarkingObjectTo.Comment;
            }
        }

        /// <summary>
        /// Exposes the same value as ObjectFromLabel under a second caption, so overriding
        /// ObjectFromLabel changes both.
        /// </summary>
        [CableRegisterField(Text = ElsLocalizationDictionary.Маркировка, Category = ElectricaCoreLocalizationDictionary.ПараметрыОт)]
        public virtual string ObjectFromMarking => ObjectFromLabel;

        [CableRegisterField(Text = ElsLocalizationDictionary.Маркировка, Category = ElectricaCoreLocalizationDictionary.ПараметрыДо)]
        public virtual string ObjectToMarking => ObjectToLabel;

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ОбъектОТ, Category = ElectricaCoreLocalizationDictionary.ПараметрыОт)]
        public virtual string ObjectFromLabel
        {
            get
            {
                if (MarkingObjectFrom == null)
                {
                    return ObjectFrom != null ? ObjectFrom.TitleName : string.Empty;
                }

                return MarkingObjectFrom.Marking;
            }
        }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ОбъектДО, Category = ElectricaCoreLocalizationDictionary.ПараметрыДо)]
        public virtual string ObjectToLabel
        {
            get
            {
                if (MarkingObjectTo == null)
                {
                    return ObjectTo != null ? ObjectTo.TitleName : string.Empty;
                }

                return MarkingObjectTo.Marking;
            }
        }

        /// <summary>
        /// The labelled object is the end object's main owner when that owner implements
        /// ILabeledObject, otherwise null, which sends the label and comment properties to their
        /// title-name fallback. Subclasses may override both properties to pick a different
        /// labelled object.
        /// </summary>
        public virtual ILabeledObject MarkingObjectFrom => ObjectFrom?.MainAcadNodeOwner as ILabeledObject;

        public virtual ILabeledObject MarkingObjectTo => ObjectTo?.MainAcadNodeOwner as ILabeledObject;

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ПутьПоТрассам, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual string TracePath { get; set; }

        [CableRegisterField(Text = WireCommonLocalizationDictionary.Marking, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual string CabelMarking { get; set; }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.Шкаф_Щит, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual string ShellName { get; set; }

        /// <summary>
        /// The three support lists are get-only and are set once in the constructor, either merged
        /// or as given.
        /// </summary>
        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.НаименованияКНС, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual string TraceCanalsName { get; }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ДлиныКНС, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual string TraceCanalsLength { get; }

        [CableRegisterField(Text = ElectricaCoreLocalizationDictionary.ГабаритыКНС, Category = ElectricaCoreLocalizationDictionary.ПроектныеПараметрыКабеля)]
        public virtual string TraceCanalSizes { get; }

        /// <summary>
        /// Returns the room contour of the object's main owner when that owner is a room slave with
        /// a contour. Otherwise it builds a new contour from the object's Net, and it returns null
        /// only for a null object.
        /// </summary>
        RoomContour GetObjRoom(IAcadObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (!(obj.MainAcadNodeOwner is IRoomSlave roomSlave))
            {
                return new RoomContour(obj.Net);
            }

            var contour = roomSlave.GetContour<RoomContour>();
            if (contour == null)
            {
                return new RoomContour(obj.Net);
            }

            return contour;
        }

        /// <summary> Объект, от которого начинается запись </summary>
        public abstract IAcadObject ObjectFrom { get; set; }

        /// <summary> Объект, где заканчивается запись </summary>
        public abstract IAcadObject ObjectTo { get; set; }
    }
}

/*
 * Models a vertical segment whose length is its upper height minus its lower height, with a
 * display string, a lazily created group set and a per-type store of content objects. Length feeds
 * both ToString and SegmentLength. Canal is taken from the main node owner, either directly or
 * from its child.
 */
using Prisarix.Acad.NetBuilder;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.Collections.Generic;
using System;
using Prisarix.Acad.Localization;

namespace Prisarix.Acad
{
    public class VerticalStructSegment : VsDataObject, IVerticalStructSegment
    {
        public const int Version = 3;
        private HashSet<object> _groups;
        private Dictionary<Type, object> _content;
        public string TraceName { get; set; } = "-";
        public VerticalStructSegment(IAcadNet net) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net, "net");
            TitleName = CadToolwareLocalizationDictionary.Участок.GetLocalizedString();
        }
        public override string ToString()
        {
            // Length is divided by 1000 and rounded to two places: HeightUp 5200 and HeightDown
            // 2700 give 2500, shown as 2.5. Without a canal, the name part is empty.
            return $"{TitleName}: {Math.Round(Length / 1000, 2)}м ({Canal?.DbCanalName ?? string.Empty})";
        }
        public override Enum Image => Acad.Images.VS_Segment;
        /// <summary>
        /// Связь в виде Db
        /// </summary>
        public int SegmentId { get; set; }
        public bool IsObjectSegment => true;
        [UgoProperty]
        [PropertyOrder(201)]
        [Property(Text = PlatformLocalizationDictionary.ВерхняяОтметка, Category = PlatformLocalizationDictionary.МинПокрытие, ReadOnly = true)]
        public double HeightUp { get; set; }
        [UgoProperty]
        [PropertyOrder(200)]
        [Property(Text = PlatformLocalizationDictionary.НижняяОтметкаВерхнего, Category = PlatformLocalizationDictionary.МинПокрытие, ReadOnly = true)]
        public double HeightDown { get; set; }
        /// <summary>
        /// Задействована в именовании
        /// </summary>
        public bool IsNamedProcessed { get; set; }
        public virtual void InitializeWith(IVerticalStructSegment tubePart) { }
        public virtual void InitializeWith(List<IAcadTrace> traces, string threadId) { }
        /// <summary>
        /// Родительская трасса.
        /// </summary>
        public IAcadObject RealTrace => GetParentOfType(typeof(ITraceVertical));
        public bool IsLeafObjectSegment => false;
        #region Длина
        /// <summary>
        /// Длина объекта
        /// </summary>
        public double Length => HeightUp - HeightDown;
        /// <summary>
        /// The setter discards the value, so unless a subclass overrides it, SegmentLength always
        /// equals HeightUp minus HeightDown.
        /// </summary>
        public virtual double SegmentLength { get => Length; set { } }
        #endregion
        /// <summary>
        /// Accepts any group, whatever the argument or the contents of Groups.
        /// </summary>
        public bool IsWayByGroup(object group)
        {
            return true;
        }
        public HashSet<object> Groups
        {
            get
            {
                // The set is created on first read, so callers can add to it without checking for
                // null.
                if (_groups == null)
                {
                    _groups = new HashSet<object>();
                }
                return _groups;
            }
        }
        /// <summary>
        /// Keeps one instance per type T: the first call builds it with the parameterless
        /// constructor and caches it, and later calls return that same object.
        /// </summary>
        public T Content<T>() where T : class, new()
        {
            if (_content == null)
            {
                _content = new Dictionary<Type, object>();
            }
            if (_content.TryGetValue(typeof(T), out var item))
            {
                return (T)item;
            }
            T newItem = new T();
            _content.Add(typeof(T), newItem);
            return newItem;
        }
        /// <summary>
        /// Uses the owner itself if it is a canal; otherwise it asks the owner for a canal child,
        /// giving null when there is no owner.
        /// </summary>
        public virtual ICanalObject Canal => (MainAcadNodeOwner as ICanalObject) ?? ((IAcadObject)MainAcadNodeOwner)?.GetChild<ICanalObject>();
    }
}

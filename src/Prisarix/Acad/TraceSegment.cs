/*
 * Represents one segment of a network trace that belongs to its main node owner. It stores the
 * segment's length, name, id and group memberships. It also keeps a per-type cache of content
 * objects that is created lazily. IsWayByGroup decides group membership: it returns false when no
 * group set exists, true for object segments, and checks the owner's contours for area contours.
 * For other groups it looks the group up in the set.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad.Emit;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.NetBuilder;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
	[UgoType(156, Version = Version)]
	public sealed class TraceSegment : AcadData, ITraceSegment
	{
		public const int Version = 3;

		public string TraceName { get; set; } = "-";

		public TraceSegment(IAcadNet net) : base(net)
		{
		}

		public int SegmentId { get; set; }

		[NotNull]
		public bool IsObjectSegment => (RealTrace as IAcadTrace) == null;

		[NotNull]
		public IAcadObject RealTrace => MainAcadNodeOwner;

		/// <inheritdoc />
		public double Length { get; private set; }

		private HashSet<object> _groups;
		/// <summary>
		/// Created on first access; IsWayByGroup reads the field, so a segment whose Groups was
		/// never touched belongs to no group.
		/// </summary>
		public HashSet<object> Groups => _groups ?? (_groups = new HashSet<object>());

		public bool IsWayByGroup(object group)
		{
			if (_groups == null)
				return false;

			// Once a group set exists, an object segment belongs to every group.
			if (IsObjectSegment)
				return true;

			// Area contours are matched against the owner's contours, not against the stored set.
			if (group is IAreaContour areaContour && RealTrace is IAreaObject areaObject)
				return areaObject.AreaContours.Contains(areaContour);

			return _groups.Contains(group);
		}

		public double SegmentLength
		{
			get => Length;
			set => Length = value;
		}

		public bool IsLeafObjectSegment => ParentObject is IVerticalStructConsumer;

		/// <summary>
		/// Keeps one instance per type T, created by new T() on first request and returned on every
		/// later call.
		/// </summary>
		public T Content<T>() where T : class, new()
		{
			var type = typeof(T);
			if (_content == null)
			{
				_content = new Dictionary<Type, object>();
			}

			if (_content.TryGetValue(type, out var res))
			{
				return (T)res;
			}

			var instance = new T();
			_content.Add(type, instance);

			return instance;
		}


		private Dictionary<Type, object> _content;

		public bool IsNamedProcessed { get; set; }

		[NotNull]
		public ICanalObject Canal
		{
			get
			{
				var mainAcadNodeOwner = MainAcadNodeOwner;
				if (mainAcadNodeOwner == null)
					return null;

				// Uses the owner itself when it is a canal, otherwise its canal child.
				return (mainAcadNodeOwner as ICanalObject) ?? MainAcadNodeOwner.GetChild<ICanalObject>();
			}
		}

		public override string ToString()
		{
			// Length is divided by 1000 and rounded to 2 places, so 2500 prints as 2.5; without a
			// canal, the name is empty.
			var segLen = DoubleParser.ToString(Math.Round(Length / 1000, 2), null);

			return $"Участок: {segLen}м ({Canal?.DbCanalName ?? string.Empty})";
		}
	}
}

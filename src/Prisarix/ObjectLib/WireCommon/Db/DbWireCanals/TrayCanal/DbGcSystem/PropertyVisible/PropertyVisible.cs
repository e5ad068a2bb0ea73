/*
 * Groups visibility filters for properties of mount-system records. Most filters wrap an
 * IDbGcSystemPlain, cast its Kit to IDbGcMountSystem and decide from the stand's LevelType. When
 * the Kit is not a mount system or has no stand, the property is hidden. The combined filters
 * create a fresh IsLinkToDbFields and call ShowDbShelf on every read, so they always reflect the
 * current state. IsGcFireProofCableSystem works differently: it checks the fire-proof mode of a
 * gutter system.
 */
using System;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.PropertyVisible;

public class PropertyVisible
{
	public sealed class IsDbProfileLength : IFilterPropertyProvider
	{
		private readonly IDbGcSystemPlain _plain;

		public IsDbProfileLength(IDbGcSystemPlain plain)
		{
			// Rejects null here so that Visible can dereference _plain without a check.
			Guard.ThrowIf.Argument.IsNull(plain, "plain");
			_plain = plain;
		}

		public bool Visible
		{
			get
			{
				// The null-conditional chain gives false when the Kit is not a mount system or has
				// no stand. Only a PROFILE stand shows the property.
				return (_plain.Kit as IDbGcMountSystem)?.Stand?.LevelType == DbGcKnotLevelType.PROFILE;
			}
		}
	}

	public sealed class IsGcFireProofCableSystem : IFilterPropertyProvider
	{
		private readonly Prisarix.SCS.DbGcSystemGutter _mountSystem;

		public IsGcFireProofCableSystem(Prisarix.SCS.DbGcSystemGutter mountSystem)
		{
			Guard.ThrowIf.Argument.IsNull(mountSystem, "mountSystem");
			_mountSystem = mountSystem;
		}

		/// <summary>
		/// Visible for every fire-proof mode except NoFireProof.
		/// </summary>
		public bool Visible => _mountSystem.FireProofMode != DbWires.FireProofLines.FireProofCableMode.NoFireProof;
	}

	public sealed class IsLinkToDbFields : IFilterPropertyProvider
	{
		private readonly IDbGcSystemPlain _plain;

		public IsLinkToDbFields(IDbGcSystemPlain plain)
		{
			Guard.ThrowIf.Argument.IsNull(plain, "plain");
			_plain = plain;
		}

		public bool Visible => IsVisible();

		private bool IsVisible()
		{
			IDbGcMountSystem mountSystem = _plain.Kit as IDbGcMountSystem;
			// The property is hidden when there is no mount system or no stand.
			if ((mountSystem != null ? mountSystem.Stand : null) == null)
			{
				return false;
			}
			// Every level type except NO counts as linked, including PROFILE.
			return mountSystem.Stand.LevelType != DbGcKnotLevelType.NO;
		}
	}

	public sealed class IsLinkToDbFieldsAndDbShelf : IFilterPropertyProvider
	{
		private readonly IDbGcSystemPlain _plain;

		public IsLinkToDbFieldsAndDbShelf(IDbGcSystemPlain plain)
		{
			Guard.ThrowIf.Argument.IsNull(plain, "plain");
			_plain = plain;
		}

		public bool Visible
		{
			get
			{
				bool showDbShelf = ShowDbShelf.IsVisible(_plain);
				IsLinkToDbFields isLinkToDbFields = new IsLinkToDbFields(_plain);
				// True only when the shelf is shown and the linked fields are visible.
				return showDbShelf && isLinkToDbFields.Visible;
			}
		}
	}

	public sealed class IsLinkToDbFieldsAndNotDbShelf : IFilterPropertyProvider
	{
		private readonly IDbGcSystemPlain _plain;

		public IsLinkToDbFieldsAndNotDbShelf(IDbGcSystemPlain plain)
		{
			Guard.ThrowIf.Argument.IsNull(plain, "plain");
			_plain = plain;
		}

		public bool Visible
		{
			get
			{
				bool showDbShelf = ShowDbShelf.IsVisible(_plain);
				IsLinkToDbFields isLinkToDbFields = new IsLinkToDbFields(_plain);
				// For a PROFILE stand, IsLinkToDbFields is true and ShowDbShelf is false, so this
				// filter shows the property.
				if (isLinkToDbFields.Visible)
				{
					return !showDbShelf;
				}
				return false;
			}
		}
	}

	public static class ShowDbShelf
	{
		public static bool IsVisible(IDbGcSystemPlain plain)
		{
			Guard.ThrowIf.Argument.IsNull(plain, "plain");
			IDbGcMountSystem mountSystem = plain.Kit as IDbGcMountSystem;
			if ((mountSystem != null ? mountSystem.Stand : null) == null)
			{
				return false;
			}
			// A level type outside the listed ones throws rather than silently hiding the
			// property.
			switch (mountSystem.Stand.LevelType)
			{
			default:
				throw new ArgumentOutOfRangeException();
			case DbGcKnotLevelType.PROFILE:
			case DbGcKnotLevelType.NO:
				return false;
			case DbGcKnotLevelType.CONSOLE:
			case DbGcKnotLevelType.CROSSBAR:
			case DbGcKnotLevelType.CRAMP:
			case DbGcKnotLevelType.C_BRACKET:
			case DbGcKnotLevelType.L_BRACKET:
				// For the bracket-like level types, the shelf is shown only when automatic
				// selection is off.
				return !plain.IsAutoSelection;
			}
		}
	}
}

/*
 * Node for a field of dots whose settings live in the object's storage. Each property opens a data
 * access, reads or writes one value, and disposes it. Only the position is also cached: it is read
 * in Attach, kept in step by its setter, and served as AreaPosition.
 */
using System.Collections.Generic;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public class AcadDotField: AcadNode
{
	private Point3d _woDotPosition;
	public new const int     Version  = 3;

	/// <summary>
	/// The constructor is protected, so only subclasses create instances.
	/// </summary>
	protected AcadDotField(IAcadNet net) : base(net)
	{
	}
	
	public override void Attach(IWsWoWrapper wo)
	{
		base.Attach(wo);
		_woDotPosition = wo.WoDotField.DotFieldPosition;
	}

	public override Point3d AreaPosition => _woDotPosition;

	public void SetData(List<Point3d> dots, List<string> tooltips, List<int> rArr, List<int> gArr, List<int> bArr)
	{
		// All lists are checked before any data access is opened, so a null argument throws
		// without touching storage. Lengths are not compared here; the five arrays are sent
		// together in one call.
		Guard.ThrowIf.Argument.IsNull(bArr,            nameof(bArr));
		Guard.ThrowIf.Argument.IsNull(gArr,            nameof(gArr));
		Guard.ThrowIf.Argument.IsNull(rArr,            nameof(rArr));
		Guard.ThrowIf.Argument.IsNull(tooltips,        nameof(tooltips));
		Guard.ThrowIf.Argument.IsNull(dots,            nameof(dots));
		using var wrapper = GetDataAccess();
		wrapper.WoDotField.SetDataDotField(dots.ToArray(), tooltips.ToArray(), rArr.ToArray(), gArr.ToArray(), bArr.ToArray());
	}

	public double DotSize
	{
		get
		{
			using var wrapper = GetDataAccess();
			return wrapper.WoDotField.DotFieldWidth;
		}
		set
		{
			using var wrapper = GetDataAccess();
			wrapper.WoDotField.DotFieldWidth = value;
		}
	}

	public double DotHeight
	{
		get
		{
			using var wrapper = GetDataAccess();
			return wrapper.WoDotField.DotFieldHeight;
		}
		set
		{
			using var wrapper = GetDataAccess();
			wrapper.WoDotField.DotFieldHeight = value;
		}
	}

	public bool BorderVisibility
	{
		get
		{
			using var wrapper = GetDataAccess();
			return wrapper.WoDotField.BorderVisibility;
		}
		set
		{
			using var wrapper = GetDataAccess();
			wrapper.WoDotField.BorderVisibility = value;
		}
	}

	public DotFieldMode FieldMode
	{
		get
		{
			using var wrapper = GetDataAccess();
			// The mode is stored as an int and cast in both directions.
			return (DotFieldMode)wrapper.WoDotField.FieldMode;
		}
		set
		{
			using var wrapper = GetDataAccess();
			wrapper.WoDotField.FieldMode = (int)value;
		}
	}

	public Point3d Position
	{
		get => _woDotPosition;
		set
		{
			// Storage is written first, so the cached position does not change if the write
			// throws.
			using var wrapper = GetDataAccess();
			wrapper.WoDotField.DotFieldPosition = value;
			_woDotPosition                      = value;
		}
	}

	/// <summary>
	/// Empty hook that subclasses override to react to a value range.
	/// </summary>
	public virtual void SetMinMaxValues(double minValue, double maxValue)
	{}

	protected string GetDotTooltip(int index)
	{
		using var wrapper = GetDataAccess();
		return wrapper.WoDotField.GetDotTooltip(index);
	}
}

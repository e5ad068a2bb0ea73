/*
 * Draws a column where threads enter from any of four sides, and every thread with bit index i
 * turns at one shared grid point. Each side keeps a ScsThreadType bit mask and seven
 * StructSchemaThread slots, with slot i matching bit 2^i. The Add methods set a bit and store data
 * in its slot, and Draw emits one line complex per set bit. InitDefaultSizes sets the width and
 * grid origin that the draw methods read.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	internal class CrossColumn : Column
	{
		private readonly IWoObjectFactory _woObjectFactory;
		private readonly IAcadLayerService _acadLayerService;
		/// <summary>
		/// The four lists are filled in the constructor and indexed by bit position 0 to 6
		/// throughout.
		/// </summary>
		private readonly List<StructSchemaThread> _schemaThreadsLeft = new List<StructSchemaThread>();
		private readonly List<StructSchemaThread> _schemaThreadsRight = new List<StructSchemaThread>();
		private readonly List<StructSchemaThread> _schemaThreadsTop = new List<StructSchemaThread>();
		private readonly List<StructSchemaThread> _schemaThreadsBottom = new List<StructSchemaThread>();

		public CrossColumn()
		{
			_woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
			_acadLayerService = CwPlatform.ResolveNotNull<IAcadLayerService>();

			// Pre-filling seven slots per side keeps index i valid for every bit the loops test.
			for(int i = 0; i <= 6; i++)
			{
				_schemaThreadsLeft.Add(new StructSchemaThread());
				_schemaThreadsRight.Add(new StructSchemaThread());
				_schemaThreadsBottom.Add(new StructSchemaThread());
				_schemaThreadsTop.Add(new StructSchemaThread());
			}
		}

		public override void InitDefaultSizes()
		{
			// With a thread distance of 5, this gives a width of 50 and a first vertical thread at
			// x 10.
			ColumnWidth = 10 * Model.Dimensions.VerticalThreadDistance;
			VerticalThread1Pos = 2 * Model.Dimensions.VerticalThreadDistance;
			HorizontalThread1Pos = Model.Dimensions.DefaultHorizontalThread1Pos;
		}

		public override bool Resizeable => false;

		public override Point3d Draw(IAcadNet drawNet, Point3d point)
		{
			if(WoObjectFactory == null)
			{
				return point;
			}
			DrawThreads(drawNet, point);
			// The returned point is shifted right by ColumnWidth, so the next column starts at
			// this one's right edge.
			return new Point3d(point.X + ColumnWidth, point.Y, point.Z);
		}

		protected void DrawThreads(IAcadNet drawNet, Point3d point)
		{
			DrawLeftThreads(drawNet, point);
			DrawRightThreads(drawNet, point);
			DrawTopThreads(drawNet, point);
			DrawBottomThreads(drawNet, point);
		}

		protected virtual void DrawLeftThreads(IAcadNet drawNet, Point3d point)
		{
			if(LeftThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((LeftThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						// Thread i meets the grid point at VerticalThread1Pos plus i thread
						// distances across and HorizontalThread1Pos plus i thread distances up.
						// The left thread runs horizontally from the left edge to that point.
						double threadOffsetY = HorizontalThread1Pos + (Model.Dimensions.HorizontalThreadDistance * i);
						double threadStartY = point.Y + threadOffsetY;
						var start = new Point3d(point.X, threadStartY, point.Z);

						double threadOffsetX = VerticalThread1Pos + (Model.Dimensions.VerticalThreadDistance * i);
						var end = new Point3d(threadOffsetX, 0, 0);

						DrawThread(drawNet, start, end, SchemaThreadsLeft[i], i);
					}
				}
			}
		}

		protected virtual void DrawTopThreads(IAcadNet drawNet, Point3d point)
		{
			if(TopThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((TopThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						// Top threads start one FloorHeight above the point and run down, so the
						// end offset subtracts that height before adding the row height.
						double headersThreadsLength = Model.Dimensions.FloorHeight;
						double threadStartX = point.X + VerticalThread1Pos + (Model.Dimensions.VerticalThreadDistance * i);
						double threadStartY = point.Y + headersThreadsLength;
						var start = new Point3d(threadStartX, threadStartY, point.Z);

						double threadEndY = -headersThreadsLength + HorizontalThread1Pos + (Model.Dimensions.HorizontalThreadDistance * i);
						var end = new Point3d(0, threadEndY, 0);

						DrawThread(drawNet, start, end, SchemaThreadsTop[i], i);
					}
				}
			}
		}

		protected virtual void DrawBottomThreads(IAcadNet drawNet, Point3d point)
		{
			if(BottomThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((BottomThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						double threadStartX = point.X + VerticalThread1Pos + (Model.Dimensions.VerticalThreadDistance * i);
						double threadStartY = point.Y + BottomPos;
						var start = new Point3d(threadStartX, threadStartY, point.Z);

						// Bottom threads start at BottomPos and run up to row i, so BottomPos is
						// subtracted from the row height.
						double threadEndY = HorizontalThread1Pos - BottomPos + (Model.Dimensions.HorizontalThreadDistance * i);
						var end = new Point3d(0, threadEndY, 0);

						DrawThread(drawNet, start, end, SchemaThreadsBottom[i], i);
					}
				}
			}
		}

		protected virtual void DrawRightThreads(IAcadNet drawNet, Point3d point)
		{
			if(RightThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((RightThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						double threadStartX = point.X + ColumnWidth;
						double threadStartY = point.Y + HorizontalThread1Pos + (Model.Dimensions.HorizontalThreadDistance * i);
						var start = new Point3d(threadStartX, threadStartY, point.Z);

						// The x is negative because the line runs left from the right edge. For
						// example, width 50, first position 10, distance 5 and i 2 put the end 30
						// units left, at x 20.
						double threadEndX = ColumnWidth - VerticalThread1Pos - (Model.Dimensions.VerticalThreadDistance * i);
						Point3d end = new Point3d(-threadEndX, 0, 0);

						DrawThread(drawNet, start, end, SchemaThreadsRight[i], i);
					}
				}
			}
		}

		protected void DrawThread(IAcadNet drawNet, Point3d threadStart, Point3d threadEnd, StructSchemaThread schemaThread, int layerNumber)
		{
			// The complex is placed at threadStart and its line runs from the local origin to
			// threadEnd, so every threadEnd built above is an offset from the start, not an
			// absolute point.
			StructSchemaThreadComplex complex = _woObjectFactory.CreateComplexElement<StructSchemaThreadComplex>(drawNet, threadStart);
			if(complex == null)
			{
				return;
			}

			var localCenter = new Point3d(0, 0, 0);
			complex.AddLineToComplex(localCenter, threadEnd);
			complex.SetData(schemaThread);

			// The layer is picked by bit index, so Model.Dimensions.Layers needs at least seven
			// entries.
			_acadLayerService.SetObjectLayer(complex, Model.Dimensions.Layers[layerNumber]);

			complex.Save();
		}

		public double VerticalThread1Pos
		{
			get;
			set;
		}

		public double HorizontalThread1Pos
		{
			get;
			set;
		}

		public double BottomPos
		{
			get;
			set;
		}

		public ScsThreadType LeftThreads
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the slot of the lowest set bit among bits 0 to 6 of type, or null when none of
		/// them is set.
		/// </summary>
		public StructSchemaThread GetRightThread(ScsThreadType type)
		{
			for(int i = 0; i <= 6; i++)
			{
				if((type & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
				{
					return SchemaThreadsRight[i];
				}
			}
			return null;
		}

		private StructSchemaThread GetLeftThread(ScsThreadType type)
		{
			for(int i = 0; i <= 6; i++)
			{
				if((type & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
				{
					return SchemaThreadsLeft[i];
				}
			}
			return null;
		}

		private StructSchemaThread GetTopThread(ScsThreadType type)
		{
			for(int i = 0; i <= 6; i++)
			{
				if((type & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
				{
					return SchemaThreadsTop[i];
				}
			}
			return null;
		}

		private StructSchemaThread GetBottomThread(ScsThreadType type)
		{
			for(int i = 0; i <= 6; i++)
			{
				if((type & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
				{
					return SchemaThreadsBottom[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Each access builds a new array, but its elements are the same slot objects held in the
		/// list.
		/// </summary>
		public StructSchemaThread[] SchemaThreadsLeft => _schemaThreadsLeft.ToArray();

		public ScsThreadType RightThreads
		{
			get;
			set;
		}

		public StructSchemaThread[] SchemaThreadsRight => _schemaThreadsRight.ToArray();

		public ScsThreadType TopThreads
		{
			get;
			set;
		}

		public StructSchemaThread[] SchemaThreadsTop => _schemaThreadsTop.ToArray();

		public ScsThreadType BottomThreads
		{
			get;
			set;
		}

		public StructSchemaThread[] SchemaThreadsBottom => _schemaThreadsBottom.ToArray();

		/// <summary>
		/// data.ThreadType must carry one of the seven low bits. The bit is OR-ed into the mask, so
		/// repeated adds of one type collect their data in one slot.
		/// </summary>
		internal void AddBottomThread(ThreadsData data)
		{
			BottomThreads |= data.ThreadType;
			StructSchemaThread bottomThread = GetBottomThread(data.ThreadType);
			bottomThread.DataContainer.AddThreadData(data);
		}

		internal void AddRightThread(ThreadsData data)
		{
			RightThreads |= data.ThreadType;
			StructSchemaThread rightThread = GetRightThread(data.ThreadType);
			rightThread.DataContainer.AddThreadData(data);
		}

		internal void AddLeftThread(ThreadsData data)
		{
			LeftThreads |= data.ThreadType;

			StructSchemaThread leftThread = GetLeftThread(data.ThreadType);
			leftThread.DataContainer.AddThreadData(data);
		}

		internal void AddTopThread(ThreadsData data)
		{
			TopThreads |= data.ThreadType;
			StructSchemaThread topThread = GetTopThread(data.ThreadType);
			topThread.DataContainer.AddThreadData(data);
		}

		/// <summary>
		/// Replaces all four slot lists. Drawing indexes slots 0 to 6, so each array needs at least
		/// seven elements.
		/// </summary>
		internal void SetSchemaThreads(StructSchemaThread[] left, StructSchemaThread[] right, StructSchemaThread[] top, StructSchemaThread[] bottom)
		{
			_schemaThreadsLeft.Clear();
			_schemaThreadsRight.Clear();
			_schemaThreadsTop.Clear();
			_schemaThreadsBottom.Clear();

			_schemaThreadsLeft.AddRange(left);
			_schemaThreadsRight.AddRange(right);
			_schemaThreadsTop.AddRange(top);
			_schemaThreadsBottom.AddRange(bottom);
		}
	}
}

/*
 * A cross column whose bottom threads are packed side by side from _threadStartPos, rather than
 * each sitting at its own grid offset. Left and right threads run to the packed position of the
 * bottom thread with the same bit, or to _columnCenter when that bit has no bottom thread.
 * InitDefaultSizes applies the base defaults, then Init replaces ColumnWidth with a width large
 * enough for the bottom threads.
 */
using System;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	internal class CentredCrossColumn : CrossColumn
	{
		protected double _threadStartPos;
		protected double _columnCenter;
		protected int _threadCount;

		public double ThreadStartPos => _threadStartPos;

		protected override void DrawBottomThreads(IAcadNet drawNet, Point3d point)
		{
			if(BottomThreads != ScsThreadType.Nothing)
			{
				// threadNumber counts only the set bits, so bits 0, 2 and 5 land at 0, 1 and 2
				// thread distances from _threadStartPos. The end height still uses the bit index
				// i.
				int threadNumber = 0;
				for(int i = 0; i <= 6; i++)
				{
					if((BottomThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						double threadStartX = point.X + _threadStartPos + (Model.Dimensions.VerticalThreadDistance * threadNumber);
						double threadStartY = point.Y + BottomPos;
						var threadStart = new Point3d(threadStartX, threadStartY, point.Z);
						double threadEndY = HorizontalThread1Pos - BottomPos + (Model.Dimensions.HorizontalThreadDistance * i);
						var threadEnd = new Point3d(0, threadEndY, 0);
						DrawThread(drawNet, threadStart, threadEnd, SchemaThreadsBottom[i], i);
						threadNumber++;
					}
				}
			}
		}

		protected override void DrawLeftThreads(IAcadNet drawNet, Point3d point)
		{
			if(LeftThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((LeftThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						double threadStartY = point.Y + HorizontalThread1Pos + (Model.Dimensions.HorizontalThreadDistance * i);
						var threadStart = new Point3d(point.X, threadStartY, point.Z);
						Point3d threadEnd;
						if((BottomThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
						{
							int threadNumber = GetCentredBottomThreadNumber((ScsThreadType)(int)Math.Pow(2, i));
							double threadEndX = _threadStartPos + (Model.Dimensions.VerticalThreadDistance * threadNumber);
							threadEnd = new Point3d(threadEndX, 0, 0);
						}
						else
						{
							GetCentredBottomThreadNumber((ScsThreadType)(int)Math.Pow(2, i));
							threadEnd = new Point3d(_columnCenter, 0, 0);
						}
						DrawThread(drawNet, threadStart, threadEnd, SchemaThreadsLeft[i], i);
					}
				}
			}
		}

		protected override void DrawRightThreads(IAcadNet drawNet, Point3d point)
		{
			if(RightThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((RightThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						double threadStartX = point.X + ColumnWidth;
						double threadStartY = point.Y + HorizontalThread1Pos + (Model.Dimensions.HorizontalThreadDistance * i);
						var threadStart = new Point3d(threadStartX, threadStartY, point.Z);

						Point3d threadEnd;
						if((BottomThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
						{
							int threadNumber = GetCentredBottomThreadNumber((ScsThreadType)(int)Math.Pow(2, i));
							// Right threads start at the right edge, so the end offset is
							// negative: the distance back from ColumnWidth to the target x.
							double threadEndX = ColumnWidth - (_threadStartPos + (Model.Dimensions.VerticalThreadDistance * threadNumber));
							threadEnd = new Point3d(-threadEndX, 0, 0);
						}
						else
						{
							double threadEndX = ColumnWidth - _columnCenter;
							threadEnd = new Point3d(-threadEndX, 0, 0);
						}

						DrawThread(drawNet, threadStart, threadEnd, SchemaThreadsRight[i], i);
					}
				}
			}
		}

		/// <summary>
		/// Returns the zero-based position of type among the set bits of BottomThreads, or -1 when
		/// type is not set. For example, with bits 0, 2 and 5 set, type bit 5 gives 2.
		/// </summary>
		private int GetCentredBottomThreadNumber(ScsThreadType type)
		{
			int result = -1;
			if((BottomThreads & type) != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((BottomThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						result++;
						if((ScsThreadType)(int)Math.Pow(2, i) == type)
						{
							break;
						}
					}
				}
			}
			return result;
		}

		public double MinimalWidth
		{
			get;
			set;
		}

		protected virtual void Init()
		{
			_threadCount = 0;
			if(BottomThreads != ScsThreadType.Nothing)
			{
				for(int i = 0; i <= 6; i++)
				{
					if((BottomThreads & (ScsThreadType)(int)Math.Pow(2, i)) != 0)
					{
						_threadCount++;
					}
				}
			}
			// The width is the minimum plus one thread distance, raised to (count + 1) distances
			// when the threads need more. For example, minimum 20, distance 5 and five threads
			// give 25, which is raised to 30. A result of zero falls back to two distances.
			ColumnWidth = MinimalWidth + Model.Dimensions.VerticalThreadDistance;
			if(ColumnWidth < ((_threadCount * Model.Dimensions.VerticalThreadDistance) + Model.Dimensions.VerticalThreadDistance))
			{
				ColumnWidth = (_threadCount * Model.Dimensions.VerticalThreadDistance) + Model.Dimensions.VerticalThreadDistance;
			}
			if(ColumnWidth.EqualsWithEpsilon(0d))
			{
				ColumnWidth = Model.Dimensions.VerticalThreadDistance * 2d;
			}
		}

		public override void InitDefaultSizes()
		{
			// The base defaults run first, so Init's ColumnWidth replaces the base's ten thread
			// distances.
			base.InitDefaultSizes();
			Init();
		}
	}
}

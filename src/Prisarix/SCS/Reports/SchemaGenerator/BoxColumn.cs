/*
 * Draws a column made of a rectangular box with two centred cross columns, one on each half.
 * InitDefaultSizes must run first: it sizes both halves and widens the narrower one to match the
 * wider. Draw then saves the box complex, lifts both halves' bottom threads to the box top, and
 * draws the left half and then the right, each moving the insertion point on by its own width.
 */
using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	internal sealed class BoxColumn : Column
	{
		public BoxColumn()
		{
			LeftColumn = new LeftCentredCrossColumn();
			RightColumn = new RightCentredCrossColumn();
		}

		public override bool Resizeable => false;

		public IAcadObject Shell { get; set; }

		public CentredCrossColumn LeftColumn { get; }

		public CentredCrossColumn RightColumn { get; }

		public override Point3d Draw(IAcadNet drawNet, Point3d point)
		{
			DrawBox(drawNet, point);

			// Bottom threads of both halves start at the box's upper edge, which lies BoxPosHeight
			// plus BoxHeight above the point.
			LeftColumn.BottomPos = Model.Dimensions.BoxHeight + Model.Dimensions.BoxPosHeight;
			RightColumn.BottomPos = Model.Dimensions.BoxHeight + Model.Dimensions.BoxPosHeight;

			point = LeftColumn.Draw(drawNet, point);
			point = RightColumn.Draw(drawNet, point);

			return point;
		}

		private void DrawBox(IAcadNet drawNet, Point3d point)
		{
			// If the factory yields no ScsSchemaBox, no box is drawn or saved, but Draw still
			// draws both halves.
			if(WoObjectFactory.CreateEmptyComplex(drawNet, typeof (ScsSchemaBox)) is not ScsSchemaBox box)
			{
				return;
			}

			using(var dataAccess = box.GetDataAccess())
			{
				double centreX = point.X + Model.Dimensions.VerticalThreadDistance;
				double centreY = point.Y + Model.Dimensions.BoxPosHeight;
				var boxCentre = new Point3d(centreX, centreY, point.Z);

				// The box is each half's size less one thread distance, added together. For
				// example, halves of 50 and 50 with a distance of 5 give 90, so with the centre at
				// point.X + 5 the box is inset 5 from both outer edges.
				double a2X = (LeftColumn.GetColumnSize() - Model.Dimensions.VerticalThreadDistance) + (RightColumn.GetColumnSize() - Model.Dimensions.VerticalThreadDistance);
				var a2 = new Point3d(a2X, 0, 0);

				double a3Y = a2.Y + Model.Dimensions.BoxHeight;
				var a3 = new Point3d(a2.X, a3Y, a2.Z);

				var a1 = new Point3d(0, 0, 0);

				double a4Y = Model.Dimensions.BoxHeight;
				var a4 = new Point3d(0, a4Y, 0);

				dataAccess.WoComplex.AddLineToComplex(a1, a2);
				dataAccess.WoComplex.AddLineToComplex(a2, a3);
				dataAccess.WoComplex.AddLineToComplex(a3, a4);
				dataAccess.WoComplex.AddLineToComplex(a4, a1);
				dataAccess.WoComplex.ComplexCenter = boxCentre;
			}

			AttachToBox(box);
		}

		private void AttachToBox(ScsSchemaBox box)
		{
			// The tooltip is copied only from these two shell kinds; any other shell leaves it at
			// its default.
			if(Shell is ScsShellDistr shellDistr)
			{
				box.Tooltip = shellDistr.GetObjectTooltip();
			}
			else if(Shell is ScsBaseCross baseCross)
			{
				box.Tooltip = baseCross.GetObjectTooltip();
			}

			if(Shell != null)
			{
				box.BoxName = Shell.TitleName;
			}

			box.Save();
		}

		public override double GetColumnSize()
		{
			return LeftColumn.GetColumnSize() + RightColumn.GetColumnSize();
		}

		public override void InitDefaultSizes()
		{
			LeftColumn.MinimalWidth = Model.Dimensions.BoxWidth / 2;
			RightColumn.MinimalWidth = Model.Dimensions.BoxWidth / 2;

			LeftColumn.InitDefaultSizes();
			RightColumn.InitDefaultSizes();

			// The narrower half is rebuilt with the wider half's width less one thread distance,
			// and Init adds that distance back. For example, left 60, right 40, distance 5: the
			// right minimum becomes 55, so the right width becomes at least 60.
			if(LeftColumn.GetColumnSize() > RightColumn.GetColumnSize())
			{
				RightColumn.MinimalWidth = LeftColumn.ColumnWidth - Model.Dimensions.VerticalThreadDistance;
				RightColumn.InitDefaultSizes();
			}
			else
			{
				LeftColumn.MinimalWidth = RightColumn.ColumnWidth - Model.Dimensions.VerticalThreadDistance;
				LeftColumn.InitDefaultSizes();
			}
		}
	}
}

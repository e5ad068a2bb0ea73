/*
 * Holds one schema row of seven cells, A1 to A7, which share one BasePoint and are drawn together.
 * Rows chain through NextRow and PrevRow. Draw places, draws and links the cells in three passes.
 * The two ByForce methods add a top or bottom side to every cell and show the arrows in A2 and A4.
 * The string constants are block names that OpsShortSchemaObject uses as BlockName.
 */
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
    internal sealed class OpsSchemaRow
    {
        public OpsSchemaRow(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public OpsSchemaRow NextRow { get; set; }
        public OpsSchemaRow PrevRow { get; set; }
        public Point3d BasePoint { get; set; }

        public ARect A1 { get; set; }
        public ARect A2 { get; set; }
        public ARect A3 { get; set; }
        public ARect A4 { get; set; }
        public ARect A5 { get; set; }
        public ARect A6 { get; set; }
        public ARect A7 { get; set; }
        public double RowHeight { get; set; }
        public int Level;
        public int Building;

        public double W { get; set; }

        /// <summary>
        /// Every cell A1 to A7 must be set, or this throws NullReferenceException. Each pass covers
        /// all seven cells before the next pass starts, so LinkObjects runs only after every cell
        /// has been recalculated and drawn against BasePoint.
        /// </summary>
        internal void Draw(IDrawContext context, Point3d planCoord)
        {
            RecalcCoords(A1, BasePoint, planCoord);
            RecalcCoords(A2, BasePoint, planCoord);
            RecalcCoords(A3, BasePoint, planCoord);
            RecalcCoords(A4, BasePoint, planCoord);
            RecalcCoords(A5, BasePoint, planCoord);
            RecalcCoords(A6, BasePoint, planCoord);
            RecalcCoords(A7, BasePoint, planCoord);

            A1.Draw(context, BasePoint);
            A2.Draw(context, BasePoint);
            A3.Draw(context, BasePoint);
            A4.Draw(context, BasePoint);
            A5.Draw(context, BasePoint);
            A6.Draw(context, BasePoint);
            A7.Draw(context, BasePoint);

            A1.LinkObjects();
            A2.LinkObjects();
            A3.LinkObjects();
            A4.LinkObjects();
            A5.LinkObjects();
            A6.LinkObjects();
            A7.LinkObjects();
        }

        private void RecalcCoords(ARect a, Point3d basePoint, Point3d planCoord)
        {
            a.RecalcCoords(basePoint, planCoord);
        }

        internal void SetUpperlineByForce()
        {
            A1.AddSide(AllignSides.TOP);
            A2.AddSide(AllignSides.TOP);

            // Arrows are shown after A1 and A2 get their top side but before A3 to A7 do, so A4
            // shows its arrows before its own side is added.
            ShowArrows(AllignSides.TOP);

            A3.AddSide(AllignSides.TOP);
            A4.AddSide(AllignSides.TOP);
            A5.AddSide(AllignSides.TOP);
            A6.AddSide(AllignSides.TOP);
            A7.AddSide(AllignSides.TOP);
        }

        /// <summary>
        /// Uses the same order as the top variant. After that, A6 also shows its bottom arrow when
        /// it is an A6TrainRect; any other cell type is skipped without error.
        /// </summary>
        internal void SetUnderlineByForce()
        {
            A1.AddSide(AllignSides.BOTTOM);
            A2.AddSide(AllignSides.BOTTOM);

            ShowArrows(AllignSides.BOTTOM);

            A3.AddSide(AllignSides.BOTTOM);
            A4.AddSide(AllignSides.BOTTOM);
            A5.AddSide(AllignSides.BOTTOM);
            A6.AddSide(AllignSides.BOTTOM);
            A7.AddSide(AllignSides.BOTTOM);

            (A6 as A6TrainRect)?.ShowBottomArrow();
        }

        /// <summary>
        /// Block names for schema symbols; SMALL_CIRCLE holds the same name as CIRCLE.
        /// </summary>
        public const string CIRCLE = "SS_CIRCLE";
        public const string CIRCLE_LITTLE = "SS_CIRCLE_LITTLE";
        public const string SMALL_CIRCLE = "SS_CIRCLE";
        public const string ARROW_DOWN = "SS_ARROW_DOWN";
        public const string ARROW_DOWN_UPC = "SS_ARROW_DOWN_UPC";
        public const string ARROW_LEFT = "SS_ARROW_LEFT";
        public const string ARROW_LEFT_RC = "SS_ARROW_LEFT_RC";
        public const string ARROW_RIGHT = "SS_ARROW_RIGHT";
        public const string ARROW_RIGHT_RC = "SS_ARROW_RIGHT_RC";

        public const string ARROW_UP = "SS_ARROW_UP";
        public const string ARROW_UP_DC = "SS_ARROW_UP_DC";

        public const string CROSSING = "SS_CROSSING";

        /// <summary>
        /// Returns false when A6 is null or not an A6TrainRect, and otherwise that cell's
        /// IsProlongation flag.
        /// </summary>
        internal bool IsTrainContinuation()
        {
            var t = A6 as A6TrainRect;
            if (t == null)
            {
                return false;
            }

            return t.IsProlongation;
        }

        /// <summary>
        /// A2 and A4 show arrows only when they are of their matching A2Rect or A4Rect type.
        /// </summary>
        internal void ShowArrows(AllignSides allign)
        {
            (A2 as A2Rect)?.ShowArrows(allign);
            (A4 as A4Rect)?.ShowArrows(allign);
        }

        public int RowIndex { get; private set; }
    }
}

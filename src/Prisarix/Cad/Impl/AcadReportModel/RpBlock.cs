/*
 * Wraps a native block so it can be used as a report-model block. Points are converted between
 * Point3d and the interop 2D point: reads set Z to 0, and writes drop Z. The Make* methods pass a
 * 2D point to the native block and unwrap the smart pointer it returns. Each wraps the new native
 * object, or returns null when none was produced. Child lookup goes through MakeWidget, which
 * picks the wrapper from the native widget type. RpPage and RpTable derive from this class, so
 * they share all of this.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    public class RpBlock : IRpBlock
    {
        /// <summary>
        /// Native block that every member forwards to; after construction it is never null.
        /// </summary>
        private readonly IBlock _block;

        public RpBlock(IBlock block)
        {
            Guard.ThrowIf.Argument.IsNull(block, nameof(block));
            _block = block;
        }

        public string Id
        {
            get
            {
                // The native id comes back through an out parameter, not a return value.
                _block.GetId(out string id);
                return id;
            }
        }

        public Point3d Position
        {
            get
            {
                var point = _block.GetPos();
                // Only X and Y exist natively, so Z is always 0; a native (10, 5) reads as (10, 5,
                // 0).
                return new Point3d(point.X, point.Y, 0);
            }
            set
            {
                // value.Z is discarded, so setting (3, 4, 7) reads back as (3, 4, 0).
                var point = new Prisarix.Acad.Interop.Dto.Point2Dto(value.X, value.Y);
                _block.SetPos(point);
            }
        }

        public Point3d GetSize()
        {
            var point = _block.GetSize();
            // Native size X and Y are carried over unchanged, with Z fixed at 0.
            return new Point3d(point.X, point.Y, 0);
        }

        public RpRect GetRect()
        {
            var rect = _block.GetRect();
            // The four edges are copied one by one into the report-model rectangle.
            return new RpRect
            {
                Left = rect.Left,
                Top = rect.Top,
                Right = rect.Right,
                Bottom = rect.Bottom
            };
        }

        public int GetWidgetCount()
        {
            return _block.GetWidgetCount();
        }

        public IRpWidget GetWidget(int id)
        {
            // When the native lookup holds no widget, MakeWidget yields null, so callers can
            // receive null here.
            return MakeWidget(_block.GetWidget(id).Widget);
        }

        public IRpWidget GetWidget(string id)
        {
            return MakeWidget(_block.GetWidget(id).Widget);
        }

        /// <summary>
        /// The explicit interface indexers run the same lookups as the two GetWidget overloads.
        /// </summary>
        IRpWidget IRpBlock.this[int id] => GetWidget(id);

        IRpWidget IRpBlock.this[string id] => GetWidget(id);

        public void SetScale(double x, double y)
        {
            _block.SetScale(x, y);
        }

        public IRpBlock? MakeBlock(string strName, Point3d p, bool needAlign)
        {
            var point = new Prisarix.Acad.Interop.Dto.Point2Dto(p.X, p.Y);
            Acad.Interop.SmartPtr.BlockPtr blockPtr = _block.MakeBlock(strName, point, needAlign);
            // The constructor throws on a null block, so a native failure is turned into a null
            // return instead.
            if (blockPtr.Block != null)
            {
                return new RpBlock(blockPtr.Block);
            }

            return null;
        }

        public IRpBlock? MakeBlock(string strName, string blockName, Point3d p)
        {
            var point = new Prisarix.Acad.Interop.Dto.Point2Dto(p.X, p.Y);
            Acad.Interop.SmartPtr.BlockPtr blockPtr = _block.MakeBlock(strName, blockName, point);
            if (blockPtr.Block != null)
            {
                return new RpBlock(blockPtr.Block);
            }

            return null;
        }

        public IRpLine? MakeLine(Point3d p1, Point3d p2, double fWidth1, double fWidth2)
        {
            var point1 = new Prisarix.Acad.Interop.Dto.Point2Dto(p1.X, p1.Y);
            var point2 = new Prisarix.Acad.Interop.Dto.Point2Dto(p2.X, p2.Y);
            Acad.Interop.SmartPtr.LinePtr linePtr = _block.MakeLine(point1, point2, fWidth1, fWidth2);
            if (linePtr.Line != null)
            {
                return new RpLine(linePtr.Line);
            }

            return null;
        }

        public IRpText? MakeText(Point3d p, string strStyle, string strText)
        {
            var point = new Prisarix.Acad.Interop.Dto.Point2Dto(p.X, p.Y);
            Acad.Interop.SmartPtr.TextPtr textPtr = _block.MakeText(point, strStyle, strText);
            if (textPtr.Text != null)
            {
                return new RpText(textPtr.Text);
            }

            return null;
        }

        public IRpTable? MakeTable(Point3d p)
        {
            var point = new Prisarix.Acad.Interop.Dto.Point2Dto(p.X, p.Y);
            Acad.Interop.SmartPtr.TablePtr tablePtr = _block.MakeTable(point);
            if (tablePtr.Table != null)
            {
                return new RpTable(tablePtr.Table);
            }

            return null;
        }

        public void Explode()
        {
            _block.Explode();
        }

        /// <summary>
        /// Maps a native widget to its report-model wrapper. It returns null for a null input or
        /// for a widget type outside the six handled cases.
        /// </summary>
        private static IRpWidget? MakeWidget(IWidget? pWid)
        {
            if (pWid == null)
            {
                return null;
            }

            // The factory is resolved on every non-null call and does the typed conversion that
            // each wrapper constructor needs.
            IAcadDocumentFactory factory = CwPlatform.ResolveNotNull<IAcadDocumentFactory>();
            var widgetType = pWid.GetWidgetType();
            switch (widgetType)
            {
                case Acad.Interop.Enum.WidgetType.PAGE:
                    {
                        // A page wrapper is itself an RpBlock, so pages found as children also
                        // support the block operations.
                        return new RpPage(factory.ToPage(pWid));
                    }
                case Acad.Interop.Enum.WidgetType.POINT:
                    {
                        return new RpPoint(factory.ToPoint(pWid));
                    }
                case Acad.Interop.Enum.WidgetType.TEXT:
                    {
                        return new RpText(factory.ToText(pWid));
                    }
                case Acad.Interop.Enum.WidgetType.LINE:
                    {

                        return new RpLine(factory.ToLine(pWid));
                    }
                case Acad.Interop.Enum.WidgetType.BLOCK:
                    {
                        return new RpBlock(factory.ToBlock(pWid));
                    }
                case Acad.Interop.Enum.WidgetType.TABLE:
                    {
                        return new RpTable(factory.ToTable(pWid));
                    }
                default:
                    // Any other widget type has no wrapper and yields null.
                    return null;
            }
        }
    }
}

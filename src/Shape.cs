/*
 * Shape drawers that both render through DrawTarget and write themselves out as SVG XML.
 * DoubleLineInfoDrawer computes two marks beside the line between its first two mark points.
 * CirclePointDrawer draws a circle marker at a single point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Draw2
{
    class DoubleLineInfoDrawer : LineInfoDrawer
    {
        public DoubleLineInfoDrawer(ArrayList shapeList) : base(shapeList)
        {
        }

        public DoubleLineInfoDrawer(Point firstP, Point secondP, Point thirdP)
            : base(firstP,secondP, thirdP)
        {
        }

        /// <summary>
        /// Points gets a fresh queue on each call, and then CalculateMark runs once for each of the
        /// two offset points derived from MarkPoints[0] and MarkPoints[1].
        /// </summary>
        public override void SetMarkLine()
        {
            Points = new Queue();
            Point p1, p2;
            p1 = MarkPoints[0];
            p2 = MarkPoints[1];
            float height=1.5f;
            float dy=p1.Y-p2.Y;
            float dx=p2.X-p1.X;

            // The operands are ints, so the midpoint is truncated before it becomes a PointF.
            PointF center = new PointF((p1.X+p2.X)/2, (p1.Y+p2.Y)/2);

            PointF tp1, tp2;

   
            // The code divides by whichever delta has the larger magnitude, so the ratio stays
            // within ±1. The larger axis is offset by exactly 1.5 and the other by 1.5 times that
            // ratio. For example, with p1=(0,0) and p2=(10,2), dy=-2 and dx=10, so the else branch
            // runs with center (5,1), giving tp1=(6.5,1.3) and tp2=(3.5,0.7).
            if(Math.Abs(dy)>Math.Abs(dx))
            {
                tp1 = new PointF(center.X - height * dx / dy, center.Y + height);
                tp2 = new PointF(center.X + height * dx / dy, center.Y - height);
            }
            else
            {
                tp1 = new PointF(center.X + height, center.Y-height*dy/dx);
                tp2 = new PointF(center.X - height, center.Y+height*dy/dx);
            }

            // The int casts truncate, so tp1=(6.5,1.3) becomes (6,1) in the example above.
            CalculateMark(p1, p2, new Point((int)tp1.X, (int)tp1.Y));

            CalculateMark(p1, p2, new Point((int)tp2.X, (int)tp2.Y));

        }
        /// <summary>
        /// The new drawer shares this drawer's shapeList reference rather than starting from an
        /// empty list.
        /// </summary>
        public override ShapeDrawer NewShapeDrawer()
        {
            return new DoubleLineInfoDrawer(shapeList);
        }
        public override void SVGDraw(XmlWriter SVGWriter)
        {
            SVGDrawMarkPoints(SVGWriter, "doublelineinfodrawer");
            base.SVGDraw(SVGWriter);
            SVGWriter.WriteEndElement();
        }
    }

    class CirclePointDrawer : PointDrawer
    {
        public CirclePointDrawer() : base() { }
        public CirclePointDrawer(Point drawPoint)
            : base(drawPoint)
        {
        }

        public override ShapeDrawer NewShapeDrawer()
        {
            return new CirclePointDrawer();
        }


        /// <summary>
        /// A finished point draws at DrawPoint, while an unfinished one follows currentP as a live
        /// preview.
        /// </summary>
        public override void Draw(DrawTarget dt)
        {
            if (this.HasCompleted())
            {
                dt.DrawCirclePoint(DrawPoint.X, DrawPoint.Y);
            }
            else
            {
                dt.DrawCirclePoint(this.currentP.X, currentP.Y);
            }
        }

        /// <summary>
        /// The output nests as g, then defs, then shape, with the type name and the base class
        /// output inside shape. The visible circle then follows as a sibling of defs.
        /// </summary>
        public override void SVGDraw(XmlWriter SVGWriter)
        {
            SVGWriter.WriteStartElement("g");
            SVGWriter.WriteStartElement("defs");
            SVGWriter.WriteStartElement("shape");
            SVGWriter.WriteStartElement("type");
            SVGWriter.WriteString("circlepointdrawer");
            SVGWriter.WriteEndElement();
            base.SVGDraw(SVGWriter);

            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();

            SVGWriter.WriteStartElement("circle");
            SVGWriter.WriteAttributeString("fill", "none");
            SVGWriter.WriteAttributeString("stroke", "black");
            SVGWriter.WriteAttributeString("stroke-width", "1");
            // The SVG output always uses DrawPoint for the centre and the inherited length for the
            // radius, whether or not the point is complete.
            int cx=DrawPoint.X, cy=DrawPoint.Y, r=length;
            SVGWriter.WriteAttributeString("cx", Convert.ToString(cx));
            SVGWriter.WriteAttributeString("cy", Convert.ToString(cy));
            SVGWriter.WriteAttributeString("r", Convert.ToString(r));
            SVGWriter.WriteEndElement();
            // This closes the g element opened at the start of the method.
            SVGWriter.WriteEndElement();
        }

    }
}

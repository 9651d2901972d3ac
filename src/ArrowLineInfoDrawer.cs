/*
 * Draws an arrowhead on a line chosen by the user. It treats MarkPoints[0] and MarkPoints[1] as
 * the two ends of that line and MarkPoints[2] as the mark the arrow starts from. The counter field
 * tracks progress: 0 means it is waiting for a click that FindLine accepts, 1 means the tip is
 * being placed, and 2 or more means the arrow is complete. While the tip is being placed,
 * ModifyPoint and Draw pass the cursor through CalculateArrowPoint. Draw, GetDrawArea and SVGDraw
 * recompute the barb ends with getArrowPoint from MarkPoints[2] and ArrowPoint each time, so only
 * the tip has to stay current.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;

namespace Draw2
{
    class ArrowLineInfoDrawer : LineInfoDrawer
    {
        /// <summary>
        /// Tip of the arrow. While counter is 1, Draw overwrites it from the cursor on every call.
        /// The second accepted click in NextPoint fixes it, and SetPos shifts it once the arrow is
        /// complete.
        /// </summary>
        private Point ArrowPoint;
        /// <summary>
        /// Used twice by getArrowPoint: as the pixel distance from the tip back to the arrowhead's
        /// base, and as the distance from that base out to each barb. No barbs are produced unless
        /// it is greater than zero.
        /// </summary>
        private float distance = 8;

        /// <summary>
        /// Starts an empty arrow that is built by clicks. The list is handed to the base class and
        /// passed on to drawers made by NewShapeDrawer.
        /// </summary>
        public ArrowLineInfoDrawer(ArrayList currentList)
            : base(currentList)
        {
        }
        /// <summary>
        /// Rebuilds a finished arrow from stored points. Its parameters match the four points
        /// SVGDraw records. After the base has taken the line ends and mark, Points receives the
        /// tip and then the two barb ends, in the order getArrowPoint returns them.
        /// </summary>
        public ArrowLineInfoDrawer(Point firstP, Point secondP, Point markP, Point arrowP)
            : base(firstP, secondP, markP)
        {
            ArrowPoint = arrowP;
            Points.Enqueue(arrowP);
            Queue list = getArrowPoint(markP, arrowP);
            foreach (Point p in list)
            {
                Points.Enqueue(p);
            }

        }
        /// <summary>
        /// Rotates VertexPoint about CenterPoint by angle radians, keeping its distance from the
        /// centre, and rounds the result to whole pixels. Example: centre (12,0), vertex (20,0),
        /// angle π/2 gives offset (8,0), rotated to (0,8), so the result is (12,8).
        /// </summary>
        private Point ReturnVertex(Point CenterPoint, Point VertexPoint, double angle)
        {
            double x = VertexPoint.X - CenterPoint.X;
            double y = VertexPoint.Y - CenterPoint.Y;
            double v = Math.Atan2(y, x);
            double u = v + angle;
            double l = Math.Sqrt(x * x + y * y);
            double dy = l * Math.Sin(u);
            double dx = l * Math.Cos(u);
            int newx = CenterPoint.X + (int)(Math.Round(dx));
            int newy = CenterPoint.Y + (int)(Math.Round(dy));
            return new Point(newx, newy);

        }

        /// <summary>
        /// Snaps the cursor onto the ray from the mark toward the end of the line the cursor points
        /// at, keeping the cursor's distance from the mark. Example: line (0,0)-(100,0), mark
        /// (50,0), cursor (80,10). The cursor's angle is about 0.32 rad, within 90° of the line's
        /// angle 0, so the ray points toward (100,0). The distance is √1000 ≈ 31.6, which truncates
        /// to 31, giving (81,0). The result is (0,0) when counter is 0.
        /// </summary>
        private Point CalculateArrowPoint(int x, int y)
        {
            if (counter >= 1)
            {
                double dist, dy, dx;
                double val1X = MarkPoints[1].X - MarkPoints[0].X;
                double val1Y = MarkPoints[1].Y - MarkPoints[0].Y;
                // Direction of the line from its first end to its second, in radians.
                double angle1 = Math.Atan2(val1Y, val1X);
                dy = y - MarkPoints[2].Y;
                dx = x - MarkPoints[2].X;

                double angle = Math.Atan2(dy, dx);
                double normalIntersectAngle = angle - angle1;
                // Taken into (-180,180] degrees, so directions on either side of the 180 degree
                // seam compare as close.
                if (normalIntersectAngle > Math.PI) normalIntersectAngle -= 2 * Math.PI;
                if (normalIntersectAngle <= -Math.PI) normalIntersectAngle += 2 * Math.PI;

                Point newDirPoint = new Point(x, y);
                // A cursor within 90° of the line's own direction picks the second end. Anything
                // further round picks the first end, so the arrow follows the side of the mark the
                // cursor is on.
                if (Math.Abs(normalIntersectAngle) <= Math.PI / 2)
                {
                    newDirPoint = MarkPoints[1];
                }
                else
                {
                    newDirPoint = MarkPoints[0];
                }
                val1X = newDirPoint.X - MarkPoints[2].X;
                val1Y = newDirPoint.Y - MarkPoints[2].Y;
                // Only the direction is taken from the chosen end; the length always comes from
                // how far the cursor is from the mark.
                dist = Math.Sqrt(Math.Pow((x - MarkPoints[2].X), 2) + Math.Pow((y - MarkPoints[2].Y), 2));

                // When the chosen end coincides with the mark there is no direction to follow. The
                // method then falls through and returns (0,0).
                if ((Math.Pow(val1X, 2) + Math.Pow(val1Y, 2)) > 0)
                {
                    dx = dist * (val1X / Math.Sqrt(Math.Pow(val1X, 2) + Math.Pow(val1Y, 2)));
                    dy = dist * (val1Y / Math.Sqrt(Math.Pow(val1X, 2) + Math.Pow(val1Y, 2)));
                    // The offsets are truncated toward zero, not rounded, so the tip can land one
                    // pixel short of the exact point.
                    return new Point(MarkPoints[2].X + (int)dx, MarkPoints[2].Y + (int)dy);
                }

            }
            return new Point(0, 0);

        }
        /// <summary>
        /// Snaps the cursor only while the tip is being placed. Before a line is accepted, and
        /// after completion, the cursor passes through unchanged.
        /// </summary>
        public override Point ModifyPoint(int x, int y)
        {
            if (counter == 1)
            {
                return CalculateArrowPoint(x, y);
            }
            else return new Point(x, y);

        }

        /// <summary>
        /// Returns the two barb ends of an arrowhead pointing from firstP to secondP. Example:
        /// firstP (0,0), secondP (20,0), distance 8 gives base (12,0) and barbs (12,8) and (12,-8).
        /// If the points coincide there is no direction and no barbs are returned.
        /// </summary>
        private Queue getArrowPoint(Point firstP, Point secondP)
        {
            Queue points = new Queue();
            int deltax = secondP.X - firstP.X;
            int deltay = secondP.Y - firstP.Y;



            double m = distance;
            if (m > 0 && (deltax != 0 || deltay != 0))
            {

                double dx = distance * (deltax / Math.Sqrt(Math.Pow(deltax, 2) + Math.Pow(deltay, 2)));
                double dy = distance * (deltay / Math.Sqrt(Math.Pow(deltax, 2) + Math.Pow(deltay, 2)));
                // Base of the arrowhead, distance pixels back from secondP toward firstP. The
                // offsets are truncated before they are subtracted.
                Point center = new Point(secondP.X - (int)dx, secondP.Y - (int)dy);
                // The barb ends are the tip rotated +90° and then −90° about the base. Callers
                // rely on this order and on there being exactly two.
                Point nextP = ReturnVertex(center, secondP, Math.PI / 2);
                Point last = ReturnVertex(center, secondP, -Math.PI / 2);
                points.Enqueue(nextP);
                points.Enqueue(last);

            }

            return points;
        }

        /// <summary>
        /// Bounding box of the arrowhead only: the tip and its two barb ends. The line and the mark
        /// are not included. When the tip sits on the mark there are no barbs, and the box
        /// collapses to zero size at the tip.
        /// </summary>
        public override Rectangle GetDrawArea()
        {
            Queue pointSet = getArrowPoint(MarkPoints[2], ArrowPoint);
            pointSet.Enqueue(ArrowPoint);
            // These starting extremes are replaced by the first point that is inside them, so the
            // box ends up hugging the points.
            int minLeft = 10000, minTop = 10000, maxRight = -10000, maxBottom = -10000;
            foreach (Point p in pointSet)
            {
                if (minLeft > p.X)
                {
                    minLeft = p.X;
                }
                if (minTop > p.Y)
                {
                    minTop = p.Y;
                }
                if (maxRight < p.X)
                {
                    maxRight = p.X;
                }
                if (maxBottom < p.Y)
                {
                    maxBottom = p.Y;
                }
            }
            return new Rectangle(minLeft, minTop, maxRight - minLeft, maxBottom - minTop);
        }

        /// <summary>
        /// Advances the construction by one click. The first click is offered to FindLine, and the
        /// step counts only if FindLine returns true. The second click fixes the tip. Once counter
        /// reaches 2, further calls change nothing.
        /// </summary>
        public override void NextPoint(int x, int y)
        {
            if (counter < 2)
            {
                if (counter == 0)
                {
                    bool flag = FindLine(x, y);

                    // The tip is cleared on every first-stage click, whether FindLine accepts it
                    // or not.
                    ArrowPoint = new Point();
                    if (flag)
                    {

                        counter++;
                    }
                }
                else if (counter == 1)
                {
                    // The tip is snapped exactly as the live preview does it, so the stored arrow
                    // matches what was shown.
                    ArrowPoint = CalculateArrowPoint(x, y);
                    counter++;
                }
            }
        }

        /// <summary>
        /// Moves the tip with the mark points.
        /// </summary>
        public override void SetPos(int dx, int dy)
        {
            base.SetPos(dx, dy);
            // Before completion the tip is recomputed from the cursor, so shifting it would have
            // no lasting effect. It is moved only once it is fixed.
            if (HasCompleted())
                ArrowPoint.Offset(dx, dy);
        }

        public override bool HasCompleted()
        {
            if (counter >= 2) return true;
            else return false;
        }

        /// <summary>
        /// The new drawer shares this drawer's shape list but starts with no line, mark or tip.
        /// </summary>
        public override ShapeDrawer NewShapeDrawer()
        {
            return new ArrowLineInfoDrawer(shapeList);
        }

        /// <summary>
        /// Draws just the two barb strokes from the tip. Nothing is drawn when the tip coincides
        /// with the mark, because getArrowPoint then returns no barbs.
        /// </summary>
        public override void Draw(DrawTarget dt)
        {
            if (HasCompleted())
            {
                Queue list = getArrowPoint(MarkPoints[2], ArrowPoint);
                if (list.Count == 2)
                {
                    Point[] points = new Point[2];
                    Array.Copy(list.ToArray(), 0, points, 0, 2);

                    dt.DrawLine(ArrowPoint, points[0]);
                    dt.DrawLine(ArrowPoint, points[1]);
                }
            }

            else if (counter == 1)
            {
                // In preview the field itself is overwritten from currentPoint. A later call that
                // reads ArrowPoint before the second click therefore sees the last previewed tip.
                ArrowPoint = CalculateArrowPoint(currentPoint.X, currentPoint.Y);
                Queue list = getArrowPoint(MarkPoints[2], ArrowPoint);
                if (list.Count == 2)
                {
                    Point[] points = new Point[2];
                    Array.Copy(list.ToArray(), 0, points, 0, 2);
                    // The mark is shown as a dot only during preview.
                    dt.DrawPoint(MarkPoints[2].X, MarkPoints[2].Y);
                    dt.DrawLine(ArrowPoint, points[0]);
                    dt.DrawLine(ArrowPoint, points[1]);
                }
            }
        }

        /// <summary>
        /// Writes a group for a completed arrow with barbs. Its defs hold the type tag and the four
        /// points needed to rebuild it through the four-point constructor. Two black line elements
        /// then draw the barbs from the tip. Nothing is written when the arrow is incomplete or the
        /// tip sits on the mark.
        /// </summary>
        public override void SVGDraw(XmlWriter SVGWriter)
        {
            if (HasCompleted())
            {
                Queue list = getArrowPoint(MarkPoints[2], ArrowPoint);
                if (list.Count == 2)
                {
                    Point[] points = new Point[2];
                    Array.Copy(list.ToArray(), 0, points, 0, 2);

                    SVGWriter.WriteStartElement("g");//单图形
                    {
                        SVGWriter.WriteStartElement("defs");
                        {
                            SVGWriter.WriteStartElement("shape");//标记当前绘图对象类型
                            {
                                //绘制类型
                                SVGWriter.WriteStartElement("type");
                                SVGWriter.WriteString("arrowlineinfodrawer");
                                SVGWriter.WriteEndElement();
                                //第一个点
                                SVGWriter.WriteStartElement("firstpoint");
                                {
                                    SVGWriter.WriteStartElement("x");
                                    SVGWriter.WriteString(MarkPoints[0].X.ToString());
                                    SVGWriter.WriteEndElement();

                                    SVGWriter.WriteStartElement("y");
                                    SVGWriter.WriteString(MarkPoints[0].Y.ToString());
                                    SVGWriter.WriteEndElement();
                                }
                                SVGWriter.WriteEndElement();

                                //第二个点
                                SVGWriter.WriteStartElement("secondpoint");
                                {
                                    SVGWriter.WriteStartElement("x");
                                    SVGWriter.WriteString(MarkPoints[1].X.ToString());
                                    SVGWriter.WriteEndElement();

                                    SVGWriter.WriteStartElement("y");
                                    SVGWriter.WriteString(MarkPoints[1].Y.ToString());
                                    SVGWriter.WriteEndElement();
                                }
                                SVGWriter.WriteEndElement();

                                //标记点
                                SVGWriter.WriteStartElement("markpoint");
                                {
                                    SVGWriter.WriteStartElement("x");
                                    SVGWriter.WriteString(MarkPoints[2].X.ToString());
                                    SVGWriter.WriteEndElement();

                                    SVGWriter.WriteStartElement("y");
                                    SVGWriter.WriteString(MarkPoints[2].Y.ToString());
                                    SVGWriter.WriteEndElement();
                                }
                                SVGWriter.WriteEndElement();


                                //箭头点
                                SVGWriter.WriteStartElement("arrowpoint");
                                {
                                    SVGWriter.WriteStartElement("x");
                                    SVGWriter.WriteString(ArrowPoint.X.ToString());
                                    SVGWriter.WriteEndElement();

                                    SVGWriter.WriteStartElement("y");
                                    SVGWriter.WriteString(ArrowPoint.Y.ToString());
                                    SVGWriter.WriteEndElement();
                                }
                                SVGWriter.WriteEndElement();

                            }
                            SVGWriter.WriteEndElement();
                        }
                        SVGWriter.WriteEndElement();

                        // Each barb becomes one SVG line element, drawn from the tip to a barb
                        // end.
                        SVGWriter.WriteStartElement("line");
                        {
                            SVGWriter.WriteAttributeString("fill", "none");
                            SVGWriter.WriteAttributeString("stroke", "black");
                            SVGWriter.WriteAttributeString("stroke-width", "1");
                            SVGWriter.WriteAttributeString("x1", ArrowPoint.X.ToString());
                            SVGWriter.WriteAttributeString("y1", ArrowPoint.Y.ToString());
                            SVGWriter.WriteAttributeString("x2", points[0].X.ToString());
                            SVGWriter.WriteAttributeString("y2", points[0].Y.ToString());

                        }
                        SVGWriter.WriteEndElement();

                        SVGWriter.WriteStartElement("line");
                        {
                            SVGWriter.WriteAttributeString("fill", "none");
                            SVGWriter.WriteAttributeString("stroke", "black");
                            SVGWriter.WriteAttributeString("stroke-width", "1");
                            SVGWriter.WriteAttributeString("x1", ArrowPoint.X.ToString());
                            SVGWriter.WriteAttributeString("y1", ArrowPoint.Y.ToString());
                            SVGWriter.WriteAttributeString("x2", points[1].X.ToString());
                            SVGWriter.WriteAttributeString("y2", points[1].Y.ToString());

                        }
                        SVGWriter.WriteEndElement();
                    }
                    SVGWriter.WriteEndElement();
                }
            }
        }
    }
}

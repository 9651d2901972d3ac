/*
 * Lets the user build a circular arc in stages and renders and saves it. Points[0] is the centre
 * and Points[1] sets the radius. From the second point on, ModifyPoint keeps later points on that
 * circle, and Draw shows a different preview at each stage (full circle, then start ray, then end
 * ray). Once complete, the arc is drawn from the points returned by getArcPoints. SVGDraw stores
 * the raw points and angles for rebuilding, plus a polyline path of the arc.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Text;

namespace Draw2
{
    internal class FourPointCircleArcDrawer : FourPointCircularDrawer
    {
        public FourPointCircleArcDrawer() { }

        /// <summary>
        /// Rebuilds a stored arc from the values SVGDraw records: the points, the rotation angle,
        /// and the start and end angles.
        /// </summary>
        public FourPointCircleArcDrawer(Point[] TopPoints, double angles, double beginAngle, double endAngle)
            : base(TopPoints, angles, beginAngle, endAngle)
        { }

        /// <summary>
        /// Projects currentP onto the circle around center whose radius getRadius takes from start,
        /// keeping only the cursor's direction. Example: radius 10, center (0,0), currentP (3,4)
        /// gives the angle atan2(4,3), so the offsets are 6 and 8 and the result is (6,8). The
        /// offsets are truncated toward zero.
        /// </summary>
        public Point CalcModifyPoint(Point center, Point start, Point currentP)
        {
            int radius = getRadius(start, center);

            double radian = Math.Atan2(currentP.Y - center.Y, currentP.X - center.X);
            double px = radius * Math.Cos(radian);
            double py = radius * Math.Sin(radian);

            return new Point(center.X + (int)px, center.Y + (int)py);
        }

        /// <summary>
        /// Once the centre and radius point exist, every further point is pulled onto the circle.
        /// Earlier clicks pass through unchanged.
        /// </summary>
        public override Point ModifyPoint(int x, int y)
        {
            if (counter >= 2)
            {
                return
                    CalcModifyPoint(
                        Points[0],
                        Points[1],
                        new Point(x, y));
            }
            else
            {
                return new Point(x, y);
            }
        }

        public override void Draw(DrawTarget dt)
        {
            // The finished arc uses equal horizontal and vertical radii, so getArcPoints yields a
            // circular rather than elliptical outline.
            if (HasCompleted())
            {
                int radius = getRadius(Points[0], Points[1]);
                Point[] tPoint = getArcPoints(radius, radius);
                dt.DrawEllipseArc(tPoint);
            }
            else if (counter == 1)
            {
                // The first stage previews a full circle centred on the first point that passes
                // through the cursor.
                Point center = Points[0];
                int radius = getRadius(center, currentPoint);
                dt.DrawEclipse(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
            }
            else if (counter == 2)
            {
                Point center = Points[0];
                int radius = getRadius(center, Points[1]);

                // The circle is taken from GetDrawArea, which centres it on the transformed first
                // point rather than on Points[0] directly.
                Rectangle rect = GetDrawArea();
                dt.DrawEclipse(rect.Left, rect.Top, rect.Width, rect.Height);

                // The ray from the centre to the cursor shows where the arc will start.
                dt.DrawLine(center.X, center.Y, currentPoint.X, currentPoint.Y);
            }
            else if (counter == 3)
            {
                Point center = Points[0];
                int radius = getRadius(center, Points[1]);

                Rectangle rect = GetDrawArea();
                dt.DrawEclipse(rect.Left, rect.Top, rect.Width, rect.Height);

                // The fixed start ray and the moving end ray are drawn together so the arc's
                // extent is visible before the last click.
                dt.DrawLine(center.X, center.Y, Points[2].X, Points[2].Y);
                dt.DrawLine(center.X, center.Y, currentPoint.X, currentPoint.Y);
            }
        }

        /// <summary>
        /// Writes one group holding a defs block and a path. The defs block records the type tag,
        /// every point as space-separated "x,y" pairs (with a trailing space), and the rotation,
        /// start and end angles. The path draws the arc outline.
        /// </summary>
        public override void SVGDraw(XmlWriter SVGWriter)
        {
            SVGWriter.WriteStartElement("g"); // start of g
            {
                SVGWriter.WriteStartElement("defs");//start of defs
                {
                    SVGWriter.WriteStartElement("shape");//标记当前绘图对象类型
                    {
                        //绘制类型
                        SVGWriter.WriteStartElement("type");
                        SVGWriter.WriteString("fourpointcirclearcdrawer");
                        SVGWriter.WriteEndElement();

                        //产生点的字符串
                        SVGWriter.WriteStartElement("points");
                        {
                            StringBuilder SB = new StringBuilder();
                            foreach (Point p in Points)
                            {
                                SB.Append(p.X).Append(',').Append(p.Y).Append(' ');
                            }
                            SVGWriter.WriteString(SB.ToString());
                        }
                        SVGWriter.WriteEndElement();

                        //旋转角度
                        SVGWriter.WriteStartElement("rotateangle");
                        SVGWriter.WriteString(angle.ToString());
                        SVGWriter.WriteEndElement();

                        //起始角度
                        SVGWriter.WriteStartElement("startangle");
                        SVGWriter.WriteString(beginAngle.ToString());
                        SVGWriter.WriteEndElement();

                        //终止角度
                        SVGWriter.WriteStartElement("endangle");
                        SVGWriter.WriteString(endAngle.ToString());
                        SVGWriter.WriteEndElement();
                    }
                    SVGWriter.WriteEndElement();
                }
                SVGWriter.WriteEndElement(); // end of defs


                //产生获取当前角度旋转后的坐标点的数组
                {

                    // The path uses the same radius and getArcPoints call as Draw, so the saved
                    // outline matches the one on screen.
                    int radius = getRadius(Points[0], Points[1]);
                    {
                        Point[] tPoint = getArcPoints(radius, radius);
                            {
                                SVGWriter.WriteStartElement("path");
                                SVGWriter.WriteAttributeString("fill", "none");
                                SVGWriter.WriteAttributeString("stroke", "black");
                                SVGWriter.WriteAttributeString("stroke-width", "1");
                                {
                                    StringBuilder SB = new StringBuilder();
                                    {
                                        int count = tPoint.Length;
                                        {
                                            Point p = tPoint[0];
                                            // In SVG path data, coordinate pairs that follow an M
                                            // are read as implicit line-to commands. The whole
                                            // list therefore becomes one polyline starting at the
                                            // first arc point.
                                            SB.Append('M').Append(p.X).Append(',').Append(p.Y).Append(' ');
                                            {

                                                // The final character is trimmed to drop the
                                                // trailing space.
                                                for (int i = 1; i < count; i++)
                                                {
                                                    SB.Append(tPoint[i].X).Append(',').Append(tPoint[i].Y).Append(' ');
                                                }
                                                SVGWriter.WriteAttributeString("d", SB.ToString().Substring(0, SB.Length - 1));
                                                // This call closes the path element; the next one
                                                // closes the group.
                                                SVGWriter.WriteEndElement();
                                                SVGWriter.WriteEndElement();//end of g
                                            }
                                        }
                                    }
                                }
                            }
                    }
                }
            }
        }

        public override ShapeDrawer NewShapeDrawer()
        {
            return new FourPointCircleArcDrawer();
        }
        /// <summary>
        /// While the radius is being chosen, draws a line from the centre to the cursor and labels
        /// it at the midpoint with its length. The length is rounded to MathUtil.DigitAllowed()
        /// decimals. Base information is drawn at every stage.
        /// </summary>
        public override void DrawInfo(DrawTarget target)
        {
            if (counter == 1)
            {//显示圆半径
                Point p1 = Points[0];
                Point p2 = currentPoint;
                double distance;
                distance = Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
                distance = Math.Round(distance, MathUtil.DigitAllowed());
                target.DrawLine(p1.X, p1.Y, p2.X, p2.Y);
                // The midpoint uses integer division, so odd sums round toward zero.
                target.DrawString(distance.ToString(), (p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
            }
            base.DrawInfo(target);
        }
        /// <summary>
        /// Bounding square of the whole circle, side twice the radius, centred on the first
        /// transformed point. It does not shrink to the arc's actual extent.
        /// </summary>
        public override Rectangle GetDrawArea()
        {
            int radius = getRadius(Points[1], Points[0]);
            Point[] tp = GetTransformedPoint();
            int left = tp[0].X - radius,
                top = tp[0].Y - radius;
            return new Rectangle(left, top, 2 * radius, 2 * radius);

        }
        /// <summary>
        /// The hit test uses strict comparisons, so points on the square's border count as outside.
        /// A point inside the square but off the arc still counts as a hit.
        /// </summary>
        public override bool IsIncluded(int X, int Y)
        {
            Rectangle rec = GetDrawArea();
            return (X > rec.X && X < rec.Right && Y > rec.Y && Y < rec.Bottom);
        }
    }
}

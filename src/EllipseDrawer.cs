/*
 * Draws an ellipse from a centre and a start point, where the X and Y offsets of the start point
 * from the centre are the two half-axes. The ellipse is turned by angle and, when the
 * rotate-centre flag is off, also turned about RotateCenter by RotateAngle. Once complete, Draw,
 * GetDrawArea and getPoints all apply that placement: Draw through DrawTarget.DrawEllipse,
 * GetDrawArea through MathUtil.CalcEllipse, and getPoints through its own sampled point list.
 * SVGDraw stores the defining points and angle for reloading and exports the sampled outline as a
 * polygon. Until HasCompleted is true, Draw shows a rubber-band ellipse from the live start point.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
namespace Draw2
{
    /// <summary>
    /// 椭圆绘制类
    /// </summary>
    class EllipseDrawer : CircularDrawer
    {
        /// <summary>
        /// Leaves the centre, the start point and both axis fields at whatever values the base
        /// class gives them.
        /// </summary>
        public EllipseDrawer()
        {
        }

        /// <summary>
        /// 用起始点和结束点赋值
        /// </summary>
        /// <param name="centerP">中心点</param>
        /// <param name="startP">起始点</param>
        public EllipseDrawer(Point centerP, Point startP)
        {
            center = centerP;
            start = startP;
            // The stored sizes are half-axes, the absolute offsets of the start point from the
            // centre: centre (100,50) and start (130,70) give width 30 and height 20.
            ellipseHeight = Math.Abs(centerP.Y - startP.Y);
            ellipseWidth = Math.Abs(centerP.X - startP.X);
            // counter is set to 2, not the 1 that DrawInfo checks for, so a shape built this way
            // draws no size labels.
            counter = 2;
        }

        /// <summary>
        /// 得到矩形的长和宽
        /// </summary>
        /// <returns></returns>
        public Point getWidthHeight(Point sta, Point cent)
        {
            // Returns full sizes packed into a Point, each twice the offset: start (10,5) and
            // centre (4,1) give (12,8).
            int width = 2 * Math.Abs(sta.X - cent.X);
            int height = 2 * Math.Abs(sta.Y - cent.Y);
            return new Point(width, height);
        }


        /// <summary>
        /// Samples the outline at each whole X step of the half-width, then turns every sample by
        /// angle (in radians, as Math.Cos takes) about RotateP, truncating each result to whole
        /// pixels.
        /// </summary>
        private Point[] getPointsFromRotateP(Point RotateP)
        {
            Point tempPoint = getWidthHeight(start, center);
            // Halving the doubled sizes gives back the half-axes exactly, because both doubled
            // values are even.
            int a = tempPoint.X / 2;
            int b = tempPoint.Y / 2;
            double[,] Points;
            // The run holds 4a+3 points and starts and ends at (center.X + a, center.Y); with a =
            // 1 and b = 2, slots 0 to 6 get right, bottom, bottom, left, top, top, right, and slot
            // 3 is written twice with the same left point.
            Points = new double[2, 4 * a + 3];//椭圆离散点
            int i = 0;
            // Steps x from a down to 0 and fills four mirrored positions for each step, giving a
            // closed run of points. When a is 0 the ellipse is a vertical line of half-height b.
            for (int x = a; x >= 0; x--)
            {
                int tempM = x;
                // Y offset of the ellipse at horizontal offset x is b times sqrt(a² - x²)/a, which
                // is 0 at x = a and b at x = 0.
                double tempN = a == 0 ? b : b * (Math.Sqrt(Math.Pow(a, 2) - Math.Pow(tempM, 2)) / a);
                Points[0, i] = center.X + tempM;
                Points[1, i] = center.Y + tempN;
                Points[0, 2 * a + 1 - i] = center.X - tempM;
                Points[1, 2 * a + 1 - i] = center.Y + tempN;
                Points[0, 2 * a + 1 + i] = center.X - tempM;
                Points[1, 2 * a + 1 + i] = center.Y - tempN;
                Points[0, 4 * a + 2 - i] = center.X + tempM;
                Points[1, 4 * a + 2 - i] = center.Y - tempN;
                i++;
            }
            Point[] tempPoints;
            tempPoints = new Point[4 * a + 3];//椭圆离散点
            i = 0;
            for (int j = 0; j < 4 * a + 3; j++)
            {
                double tempX;
                double tempY;
                // Shifts the sample so RotateP is the origin and rotates it there; the shift back
                // follows after the rotation.
                tempX = Points[0, j] - RotateP.X;
                tempY = Points[1, j] - RotateP.Y;
                int newX = (int)(tempX * Math.Cos(angle) - tempY * Math.Sin(angle));
                int newY = (int)(tempX * Math.Sin(angle) + tempY * Math.Cos(angle));
                newX += RotateP.X;
                newY += RotateP.Y;
                tempPoints[i++] = new Point(newX, newY);
            }
            return tempPoints;
        }
        /// <summary>
        /// These are the points SVGDraw writes out as the polygon.
        /// </summary>
        public Point[] getPoints()
        {
            // The ellipse turns about its own centre; without the rotate-centre flag it then turns
            // about RotateCenter by RotateAngle too, as Draw does.
            if (RotateCenterEnabled)
                return getPointsFromRotateP(center);
            return MathUtil.affine(getPointsFromRotateP(center), RotateCenter, RotateAngle);
        }

        public override void EnableRotateCenter(bool bEnable)
        {
            base.EnableRotateCenter(bEnable);
        }

        #region DRAW
        public override void Draw(DrawTarget dt)
        {
            // A completed shape uses the half-axes stored at construction, while the rubber band
            // below works them out again from the current start point.
            if (HasCompleted())
            {

                Point widthHeight = getWidthHeight(start, center);
                if (RotateCenterEnabled)
                    dt.DrawEllipse(center.X, center.Y, ellipseWidth, ellipseHeight, angle);
                else
                {
                    // Only the centre is moved about RotateCenter, and RotateAngle is added to the
                    // ellipse's own angle, so the whole shape turns about RotateCenter.
                    Point p = MathUtil.affine(center, RotateCenter, RotateAngle);
                    dt.DrawEllipse(p.X, p.Y, ellipseWidth, ellipseHeight, angle + RotateAngle);
                }
            }
            else
            {
                //绘制当前橡皮筋
                //矩形宽
                int width = Math.Abs(start.X - center.X);
                //矩形高
                int height = Math.Abs(start.Y - center.Y);
                dt.DrawEllipse(center.X, center.Y, width, height, angle);
            }

        }


        public override void SVGDraw(XmlWriter SVGWriter)
        {
            SVGWriter.WriteStartElement("g");

            SVGWriter.WriteStartElement("defs");
            SVGWriter.WriteStartElement("shape");
            SVGWriter.WriteStartElement("type");
            SVGWriter.WriteString("ellipsedrawer");
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("centerpoint");
            SVGWriter.WriteStartElement("x");
            SVGWriter.WriteString(center.X.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("y");
            SVGWriter.WriteString(center.Y.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("startpoint");
            SVGWriter.WriteStartElement("x");
            SVGWriter.WriteString(start.X.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("y");
            SVGWriter.WriteString(start.Y.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("angle");
            SVGWriter.WriteString(angle.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();

            // The ellipse is exported as a polygon of sampled points, and the defs keep the centre,
            // start point and angle so the shape can be rebuilt.
            SVGWriter.WriteStartElement("polygon");
            SVGWriter.WriteAttributeString("fill", "none");
            SVGWriter.WriteAttributeString("stroke", "black");
            SVGWriter.WriteAttributeString("stroke-width", "1");
            StringBuilder temp = new StringBuilder();

            Point[] tmpPoints = getPoints();
            foreach (Point point in tmpPoints)
            {
                temp.Append(point.X).Append(',').Append(point.Y).Append(' ');
            }
            // Cuts off the space left after the last x,y pair.
            SVGWriter.WriteAttributeString("points", temp.ToString().Substring(0, temp.Length - 1));
            SVGWriter.WriteEndElement();

            // Closes the g element opened at the start of the method.
            SVGWriter.WriteEndElement();
        }
        #endregion

        public override ShapeDrawer NewShapeDrawer()
        {
            // Returns a blank ellipse of the same kind for drawing a new shape.
            return new EllipseDrawer();
        }

        public override void DrawInfo(DrawTarget dt)
        {
            // Size labels are drawn only while counter is 1.
            if (counter == 1)
            {
                Point s, e;
                s = start;
                e = center;

                // Both guide lines start at the centre and run right and down, whichever side the
                // start point lies on; centre (100,50) and start (130,70) give a line to (130,50)
                // labelled 30 at (115,50) and a line to (100,70) labelled 20 at (100,60).
                int width = Math.Abs(s.X - e.X);
                dt.DrawLine(e.X, e.Y, e.X + width, e.Y);
                dt.DrawString(width.ToString(), (2 * e.X + width) / 2, e.Y);
                int height = Math.Abs(s.Y - e.Y);
                dt.DrawLine(e.X, e.Y, e.X, e.Y + height);
                dt.DrawString(height.ToString(), e.X, (2 * e.Y + height) / 2);
            }
        }

        /// <summary>
        /// Bounds the outline sampled from 0 to 360 degrees, placed the same way Draw places the
        /// completed shape.
        /// </summary>
        public override Rectangle GetDrawArea()
        {
            Point[] points;
            if (RotateCenterEnabled)
                points = MathUtil.CalcEllipse(center.X, center.Y, ellipseWidth, ellipseHeight, angle, 0, 360);
            else
            {
                //先调整中心位置
                Point p = MathUtil.affine(center, RotateCenter, RotateAngle);
                points = MathUtil.CalcEllipse(p.X, p.Y, ellipseWidth, ellipseHeight, angle + RotateAngle, 0, 360);
            }
            return MathUtil.maxRectangle(points);
        }
        public override bool IsIncluded(int X, int Y)
        {
            Rectangle r = GetDrawArea();
            // The strict comparisons leave points on the box edge outside, and because the test
            // uses the bounding box, corners that lie outside the curve still count as inside.
            if (X <= r.X || X >= r.Right || Y <= r.Y || Y >= r.Bottom)
                return false;
            return true;
        }
    }
}

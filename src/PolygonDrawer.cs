/*
 * Builds an N-vertex polygon from mouse input and renders it rotated. NextPoint queues each
 * confirmed vertex in points and counts it, and CurrentPoint tracks the cursor. While counter is
 * below numberOfTop, Draw and DrawInfo show the open outline with its edge lengths and vertex
 * angles. Once the polygon is complete, each Draw rotates the stored vertices by angle about the
 * bounding-box center or a set RotateCenter. It keeps the result in drawPoints, which the
 * selection bounds and the SVG polygon read. Scale and SetPos change only points, so their effect
 * reaches drawPoints on the next Draw.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Text;
namespace Draw2
{
    /// <summary>
    /// PolygonDrawer의 요약 설명입니다.
    /// </summary>  
    class PolygonDrawer : ShapeDrawer, Drawable
    {
        /// <summary>
        /// Vertex count that completes the shape; HasCompleted compares counter against it.
        /// </summary>
        protected int numberOfTop;//다각형 꼭지점
        /// <summary>
        /// Unrotated vertices in click order; Scale, SetPos, GetRectangle and the SVG defs all work
        /// on these.
        /// </summary>
        protected System.Collections.Queue points; //Queue의 형태로 점을 저장
        /// <summary>
        /// Vertices as last rendered, after rotation, read by GetDrawArea, IsIncluded and
        /// SVGDrawPolygon.
        /// </summary>
        private System.Collections.Queue drawPoints ;
        /// <summary>
        /// Counts NextPoint calls; the second constructor sets it to tops directly.
        /// </summary>
        protected int counter;//입력된 점의 개수
        private Point currentPoint;
        /// <summary>
        /// Rotation in radians, since Draw passes it straight to Math.Cos and Math.Sin; it is
        /// applied on every Draw and never written into points.
        /// </summary>
        protected double angle=0;   //얼마만큼 회전시킬지
        private Point RotateCenter;
        /// <summary>
        /// True rotates about the bounding-box center, false about RotateCenter.
        /// </summary>
        private bool RotateCenterEnabled=true;
        
        public PolygonDrawer(int tops)
        {
            this.numberOfTop=tops;
            points= new System.Collections.Queue(tops);
            // This is the same queue object, not a copy, so every vertex enqueued here is visible
            // through drawPoints until Draw assigns a new queue.
            drawPoints = points;
        }
        public PolygonDrawer(int tops, double angles, Point[] SetPoints)
        {
            numberOfTop = tops;
            angle = angles;
            points = new System.Collections.Queue(SetPoints);
            drawPoints = points;
            // Marks the shape complete at once, whatever the length of SetPoints.
            counter = tops;
        }
        protected int GetPointCount()
        {
            return points.Count;
        }
        protected System.Collections.Queue GetPoints()
        {
            return points;
        }
        public System.Collections.Queue GetDrawPoint()
        {
            return drawPoints;
        }
        /// <summary>
        /// Returns the unsigned angle at AnglePoint between the rays to first and second, in
        /// degrees from 0 to 180. Each ray's Atan2 bearing is moved into [0,360), and a difference
        /// above 180 is taken the short way round: bearings 0 and 315 differ by 315, which folds to
        /// 45.
        /// </summary>
        private double CalcAngle(Point first, Point second, Point AnglePoint)
        {
            double angle1 = Math.Atan2((first.Y - AnglePoint.Y), (first.X - AnglePoint.X));
            angle1 = angle1 * (180 / Math.PI);
            if (angle1 < 0)
                angle1 = 360 + angle1;

            double angle2 = Math.Atan2((second.Y - AnglePoint.Y), (second.X - AnglePoint.X));
            angle2 = angle2 * (180 / Math.PI);
            if (angle2 < 0)
                angle2 = 360 + angle2;

            double center = angle2 - angle1;
            center = Math.Abs(center);
            if (center > 180.0)
                center = 360 - center;

            return Math.Abs(center);
        }
        /// <summary>
        /// 마우스 두 좌표 가져옴
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void NextPoint(int x, int y)//계속해서 좌표 바뀔때마다 쌓이는 좌표            
        {
            points.Enqueue(new Point(x, y));
            ++counter;
        }
        public void CurrentPoint(int x, int y)
        {
            currentPoint = new Point(x, y);
        }
        /// <summary>
        /// 다각형을 위한 꼭지점 좌표 설정 메소드
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual Point ModifyPoint(int x, int y)
        {
            // Hook for subclasses to adjust a clicked position; here the point comes back
            // unchanged.
            return new Point(x,y);
        }
        /// <summary>
        /// 다각형이 완성되었는지 여부
        /// </summary>
        /// <returns></returns>
        public virtual bool HasCompleted()
        {

            // counter can pass numberOfTop if NextPoint keeps being called, and >= still reports
            // the shape complete.
            if (counter >= numberOfTop)
            {
                //Polygon has completed
                return true;
            }
            else
                return false;
        }
        public virtual ShapeDrawer NewShapeDrawer()
        {
            // Hands out a fresh, empty drawer with the same vertex count, so the next shape starts
            // from zero points.
            return new PolygonDrawer(numberOfTop);
        }

        public void SetAngle(double angle)
        {
            this.angle = angle;
        }
        public void EnableRotateCenter(bool bEnable)
        {
            if (bEnable)
            {
                // Both branches bake the displayed, rotated positions into points and clear angle,
                // so the shape stays where it appears when the rotation center changes instead of
                // being rotated again.
                points = new System.Collections.Queue(drawPoints);
                angle = 0;
            }

            else//rotate center 기준으로 그림을 그림
            {
                points= new System.Collections.Queue( drawPoints);
                angle = 0;
            }

            RotateCenterEnabled = bEnable;
        }
        public void SetRotateCenter(int cx, int cy)
        {
            RotateCenter = new Point(cx, cy);
        }
        /// <summary>
        /// 각 정점들에 대한 수치 정보를 draw함
        /// </summary>
        /// <param name="dt"></param>
        public void DrawInfo(DrawTarget dt)
        {
            // Labels appear only while the outline is in progress and at least one vertex exists;
            // a finished polygon gets none.
            if (counter < numberOfTop && counter > 0)
            {           
                // Holds the placed vertices, then the cursor point, then the first vertex again,
                // so the loop also measures the closing edge. With counter 2 it holds P0, P1,
                // cursor, P0, which gives three edges.
                Point[] tempPs = new Point[counter + 2];
                Array.Copy(points.ToArray(), 0, tempPs, 0, counter);
                            
                tempPs[counter] = currentPoint;
                tempPs[counter + 1] = tempPs[0];

                for (int i = 0; i < tempPs.Length - 1; i++)
                {
                    Point fp = tempPs[i];
                    Point sp = tempPs[i + 1];

                    // The length label sits at the integer midpoint of the edge.
                    int x = (fp.X + sp.X) / 2;
                    int y = (fp.Y + sp.Y) / 2;

                    double len = Math.Round(Math.Sqrt(Math.Pow(fp.X - sp.X, 2)
                        + Math.Pow(fp.Y - sp.Y, 2)), MathUtil.DigitAllowed());

                    // p is the vertex before tempPs[i] in the closed ring; for the first vertex
                    // that is the cursor point, because the ring closes from the cursor back to
                    // P0.
                    Point p, n;
                    if (i == 0)
                        p = currentPoint;
                    else
                        p = tempPs[i - 1];
                    n = tempPs[i + 1];

                    double angle = Math.Round(CalcAngle(p, n, tempPs[i]), MathUtil.DigitAllowed());

                    dt.DrawString("" + len.ToString(), x, y);
                    // An angle needs two real neighbours, so vertex angles appear only once two
                    // points are placed.
                    if (counter >= 2)
                    {
                        
                        dt.DrawString("" + angle.ToString(), tempPs[i].X, tempPs[i].Y);
                        
                    }
                }
			}
		}
		/// <summary>
		/// 확대 축소 메소드
		/// </summary>
		/// <param name="Value"></param>
		public void Scale(double Value)
        {
            Point p;
            // The count stays fixed because each Dequeue is matched by an Enqueue, so every point
            // passes through once and the order is kept. Scaling is about the origin and truncates
            // toward zero: (15,7) scaled by 1.5 becomes (22,10).
            for (int i = 0; i < points.Count; ++i)
            {
                p = (Point)points.Dequeue();
                points.Enqueue(new Point((int)(p.X * Value), (int)(p.Y * Value)));
            }            
        }
        public int NumberOfTop()
        {
            return numberOfTop;
        }
		/// <summary>
		/// 마우스 좌표를 받아서 다각형 형성시킴
		/// </summary>
		/// <param name="dt"></param>
		public void Draw(DrawTarget dt)
        {           
            if (HasCompleted())
            {                
                // Rotation reads from a snapshot, so drawing never changes points.
                Point[] temp = new Point[points.Count];
                Array.Copy(points.ToArray(), temp, points.Count);
                Point[] tempPs = new Point[points.Count];

                int cenX, cenY;
                if (RotateCenterEnabled)
                {
                    // For the box center, GetRectangle's left is minx-1 and its width is
                    // maxx-minx+1, so x from 10 to 30 gives a center of 9 + 21/2 = 19.
                    Rectangle ret = GetRectangle();
                    cenX = ret.Left + (ret.Right - ret.Left) / 2;
                    cenY = ret.Top + (ret.Bottom - ret.Top) / 2;                    
                }

                else
                { 
                    cenX = RotateCenter.X;
                    cenY = RotateCenter.Y;
                }

                int index = 0;
                foreach (Point point in temp)
                {
                    int x1, y1, x2, y2;
                    x1 = point.X - cenX;
                    y1 = point.Y - cenY;

                    // Each vertex is shifted so the center sits at the origin, rotated, and
                    // shifted back; results are truncated toward zero.
                    x2 = (int)(x1 * Math.Cos(angle) - y1 * Math.Sin(angle));
                    y2 = (int)(x1 * Math.Sin(angle) + y1 * Math.Cos(angle));

                    x2 = x2 + cenX;
                    y2 = y2 + cenY;

                    tempPs[index++] = new Point(x2, y2);
                }                

                // Replacing drawPoints here is what makes GetDrawArea, IsIncluded and
                // SVGDrawPolygon follow the last Draw.
                drawPoints = new System.Collections.Queue(tempPs);
                dt.DrawPolygon(tempPs);
            }
            else
            {
                if (counter >= 1)
                {                    
                    // The preview outline is the placed vertices plus the cursor point as the
                    // trailing vertex.
                    Point[] tempPs = new Point[points.Count + 1];
                    Array.Copy(points.ToArray(), 0, tempPs, 0, points.Count);
                    tempPs[points.Count] = currentPoint;

                    dt.DrawPolygon(tempPs);
                }
            }
        }
        /// <summary>
        /// svg 파일로 저장
        /// </summary>
        /// <param name="SVGWriter"></param>
        public virtual void SVGDraw(XmlWriter SVGWriter)
        {          
            // Writes a g group whose defs/shape child holds the type, the vertex count, the
            // unrotated points as "x,y " pairs and the angle, followed by the visible rotated
            // polygon.
            SVGWriter.WriteStartElement("g");
            SVGWriter.WriteStartElement("defs");
            SVGWriter.WriteStartElement("shape");
            SVGWriter.WriteStartElement("type");
            SVGWriter.WriteString("polygon");
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("pointNumber");
            SVGWriter.WriteString(numberOfTop.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("points");
            StringBuilder stringBuilder = new StringBuilder();
            foreach (Point p in points)
            {
                stringBuilder.Append(p.X).Append(',').Append(p.Y).Append(' ');
            }
            SVGWriter.WriteString(stringBuilder.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("angle");
            SVGWriter.WriteString(this.angle.ToString());
            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();            
            SVGWriter.WriteEndElement();
            SVGDrawPolygon(SVGWriter);
            SVGWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the visible polygon through the drawn points.
        /// </summary>
        protected void SVGDrawPolygon(XmlWriter SVGWriter)
        {
            SVGWriter.WriteStartElement("polygon");
            SVGWriter.WriteAttributeString("fill", "none");
            SVGWriter.WriteAttributeString("stroke", "black");
            SVGWriter.WriteAttributeString("stroke-width", "1");
            StringBuilder stringBuilder = new StringBuilder();

            // Uses the rotated drawPoints, so the output matches the screen as of the last Draw.
            foreach (Point p in drawPoints)
            {
                stringBuilder.Append(p.X).Append(',').Append(p.Y).Append(' ');
            }
            // Substring drops the trailing space; it needs at least one point, since Substring(0,
            // -1) on an empty builder throws.
            SVGWriter.WriteAttributeString("points", stringBuilder.ToString().Substring(0, stringBuilder.Length - 1));
            SVGWriter.WriteEndElement();
        }

        /// <summary>
        /// rect를 받아오는 메소드
        /// </summary>
        /// <returns></returns>
        private Rectangle GetRectangle()
        {
            // The sentinels assume coordinates between -10000 and 10000. The rectangle starts one
            // pixel before the minimum, and its width makes Right equal maxx: x from 10 to 30
            // gives Left 9, Width 21 and Right 30.
            int minx = 10000, miny = 10000, maxx = -10000, maxy = -10000;

            foreach (Point p in points)
            {
                if (minx > p.X) minx = p.X;
                if (miny > p.Y) miny = p.Y;
                if (maxx < p.X) maxx = p.X;
                if (maxy < p.Y) maxy = p.Y;
            }
            return new Rectangle(minx - 1, miny - 1, maxx - minx + 1, maxy - miny + 1);

        }
		/// <summary>
		/// 그려진 다각형의 영역을 반환
		/// </summary>
		/// <returns></returns>
		public Rectangle GetDrawArea() {
			// Same bounds as GetRectangle, but over the rotated drawPoints.
			int minx = 10000, miny = 10000, maxx = -10000, maxy = -10000;

			foreach (Point p in drawPoints) {
				if (minx > p.X) minx = p.X;
				if (miny > p.Y) miny = p.Y;
				if (maxx < p.X) maxx = p.X;
				if (maxy < p.Y) maxy = p.Y;
			}
			return new Rectangle(minx - 1, miny - 1, maxx - minx + 1, maxy - miny + 1);
		}

		/// <summary>
		/// 좌표 이동 메소드
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void SetPos(int dx, int dy) {
			// Same dequeue-and-enqueue pass as Scale. Point is a struct, so Offset changes the
			// local copy, which is then enqueued.
			for (int i = 0; i < points.Count; ++i) {
				Point p = (Point) points.Dequeue();
				p.Offset(dx, dy);
				points.Enqueue(p);
			}
		}

		/// <summary>
		/// 선택된 위치인지를 판단함
		/// </summary>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <returns></returns>
		public bool IsIncluded(int X, int Y) {
			Rectangle area = GetDrawArea();
            // The strict bounds include the minimum and exclude the maximum: for x from 10 to 30,
            // X hits from 10 through 29.
            return X > area.X && X < area.Right && Y > area.Y && Y < area.Bottom;
		}               
    }
}
namespace Draw2 {
	/// <summary>
	/// 사각형
	/// </summary>
	class QuadangleDrawer : PolygonDrawer {
		/// <summary>
		/// A polygon fixed at four vertices; all behaviour comes from PolygonDrawer.
		/// </summary>
		public QuadangleDrawer() : base(4) {
		}
	}
}

/*
 * Builds a cylinder from three clicks and renders it either to a DrawTarget or as SVG. NextPoint
 * fills the points array in order: the base ellipse center, then a click whose x and y offsets
 * give the two radii, then the center of the second ellipse; counter records how many are set.
 * CurrentPoint holds the pointer position that Draw uses for a preview while counter is 1 or 2.
 * Once counter reaches 3, Draw and SVGDraw share one geometry: tangentPoint finds where lines
 * parallel to the axis touch the base ellipse, those points shifted by the axis give the side
 * lines, and their angles decide which half of the second ellipse gets the broken arc.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.Text;

namespace Draw2
{
	internal class CylinderDrawer: ShapeDrawer, Drawable
	{
		/// <summary>
		/// Index 0 is the base ellipse center, index 1 the click whose offsets from index 0 give
		/// the radii, and index 2 the second ellipse center; only the first counter entries hold
		/// real clicks.
		/// </summary>
		private Point[] points;
		/// <summary>
		/// Latest pointer position from CurrentPoint, read only by the previews in Draw; it stays
		/// (0,0) until CurrentPoint is first called.
		/// </summary>
		private Point currentPoint;
		/// <summary>
		/// Number of accepted clicks, from 0 to 3; a value of 3 or more means the shape is
		/// complete.
		/// </summary>
		private int counter;
		/// <summary>
		/// Empty drawer waiting for its first click.
		/// </summary>
		public CylinderDrawer()
		{
			points = new Point[3];
			counter = 0;			
		}
		/// <summary>
		/// Builds an already complete cylinder, since counter starts at 3; unlike NextPoint, it
		/// does not apply the IsEllipse check to the second point.
		/// </summary>
		public CylinderDrawer(Point firstP, Point secondP, Point thirdP)
		{
			points = new Point[3];
			counter = 3;
			points[0] = firstP;
			points[1] = secondP;
			points[2] = thirdP;
		}
		/// <summary>
		/// True only when test differs from center on both axes, so neither radius is zero; center
		/// (5,5) with (5,9) gives false, and with (8,9) gives true.
		/// </summary>
		bool IsEllipse(Point center, Point test)
		{
			return ((test.X - center.X)*(test.Y - center.Y) == 0)?false:true;
		}
		/// <summary>
		/// Returns the two points of the ellipse centered at center, with radii |start - center|,
		/// where the tangent runs parallel to the axis toward nextCenter. With radii a, b and axis
		/// (d, c), the point (a²c/e, -b²d/e) satisfies x²/a² + y²/b² = 1, and its normal (c, -d)/e
		/// is perpendicular to the axis; the second point mirrors it through the center. Example:
		/// center (0,0), start (3,2) and nextCenter (0,10) give e = 30 and the points (3,0) and
		/// (-3,0). Coordinates are truncated to int.
		/// </summary>
		Point[] tangentPoint(Point center, Point start, Point nextCenter)
		{
			double a = Math.Abs(start.X - center.X);
			double b = Math.Abs(start.Y - center.Y);
			double c = nextCenter.Y - center.Y;
			double d = nextCenter.X - center.X;
			// e is zero when nextCenter equals center: there is no axis, and the side lines shrink
			// to the center.
			double e = Math.Sqrt(Math.Pow(a*c,2) + Math.Pow(b*d,2));
			if (e == 0)
				return new Point[] { center, center };
			int x = (int)(a*c/e*a);
			int y = -(int)(b*d/e*b);
			Point p1 = new Point(x,y);
			Point p2 = new Point(-x,-y);
			Point[] returnPoint = new Point[2];
			returnPoint[0] = new Point(p1.X + center.X, p1.Y + center.Y);
			returnPoint[1] = new Point(p2.X + center.X, p2.Y + center.Y);
			return returnPoint;
		}
		/// <summary>
		/// Returns the radii as absolute offsets: center (10,10) and start (4,13) give (6,3).
		/// </summary>
		Point getWH(Point center, Point start)
		{
			return new Point(Math.Abs(center.X - start.X),Math.Abs(center.Y - start.Y));
		}
		#region Drawable M 
		
		/// <summary>
		/// Accepts clicks in order. A second click that lines up with the center horizontally or
		/// vertically is ignored and counter stays 1, and clicks after the third change nothing.
		/// </summary>
		public void NextPoint(int x, int y)
		{
			if(counter == 0)
			{
				points[0] = new Point(x,y);
				counter++;
			}
			else if(counter == 1)
			{
				if(IsEllipse(points[0], new Point(x,y)))
				{
				points[1] = new Point(x,y);
				counter++;
				}
			}
			else if(counter == 2)
			{
				points[2] = new Point(x,y);
				counter++;
			}
		}
								
		/// <summary>
		/// Only records the position for the previews in Draw; it does not touch counter or points.
		/// </summary>
		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x,y);
		}

		/// <summary>
		/// Returns the coordinates unchanged.
		/// </summary>
		public Point ModifyPoint(int x, int y)
		{
			return new Point(x,y);
		}
		
		public bool HasCompleted()
		{
			if(counter >= 3)
				return true;
			else 
				return false;
		}

        /// <summary>
        /// Returns a fresh, empty drawer of the same kind, not a copy of this one's points.
        /// </summary>
        public ShapeDrawer NewShapeDrawer()
        {
            return new CylinderDrawer();
        }

        /// <summary>
        /// Computes the bounding box of both ellipses from the corners center ± radii of each, then
        /// takes the min and max over those four points. Example: centers (0,0) and (0,10) with
        /// radii (3,2) give corners (-3,-2), (3,2), (-3,8), (3,12) and Rectangle(-3,-2,7,15).
        /// Before completion it returns an empty rectangle at the origin.
        /// </summary>
        public Rectangle GetDrawArea()
		{
			if(counter >= 3)
			{
			// This local array shadows the field, so this.points is used to read the stored
			// clicks.
			Point[] points = new Point[4];
				Point wh = getWH(this.points[0], this.points[1]);
			points[0] = new Point(this.points[0].X - wh.X, this.points[0].Y - wh.Y);
			points[1] = new Point(this.points[0].X + wh.X, this.points[0].Y + wh.Y);
				points[2] = new Point(this.points[2].X - wh.X, this.points[2].Y - wh.Y);
				points[3] = new Point(this.points[2].X + wh.X, this.points[2].Y + wh.Y);
				
				// Starting extremes that the corners overwrite while the corners lie within
				// ±10000.
				int left = 10000, 
					top = 10000,

					right = -10000,
					bottom = -10000;
				for(int i = 0; i < points.Length; i++)
				{
					if(left > points[i].X)
						left = points[i].X;
					if(top > points[i].Y)
						top = points[i].Y;
					if(right < points[i].X)
						right = points[i].X;
					if(bottom < points[i].Y)
						bottom = points[i].Y;
				}
				// The +1 puts Right and Bottom one past the extreme coordinates.
				return new Rectangle(left, top, right - left + 1, bottom - top + 1);
			}
			return new Rectangle(0, 0, 0, 0);
		}

		/// <summary>
		/// The strict comparisons exclude the left and top edges. Because Right is one past the
		/// extreme, they still include x equal to that extreme. The empty rectangle of an
		/// incomplete shape contains no point.
		/// </summary>
		public bool IsIncluded(int X, int Y)
		{
			Rectangle drawArea = GetDrawArea();
			return (X > drawArea.X && X < drawArea.Right 
						&& Y > drawArea.Y && Y < drawArea.Bottom);
		}

		/// <summary>
		/// Moves all three points, but only once the shape is complete. Offset changes the array
		/// elements in place, because Point is a struct stored directly in the array.
		/// </summary>
		public void SetPos(int dx, int dy)
		{
			if(counter >= 3)
			{
				for(int i=0; i<3; i++)
				{
					points[i].Offset(dx,dy);
				}
			}
		}

		public void SetAngle(double angle)
		{
		}

		public int NumberOfTop() 
		{
			return 0;
		}

		public Queue GetDrawPoint() { 
			return null;
		}

		public void DrawInfo(DrawTarget target) {}

		/// <summary>
		/// Multiplies every point, set or not, by Value about the origin (0,0) rather than the
		/// shape, truncating toward zero: (5,7) scaled by 1.5 becomes (7,10).
		/// </summary>
		public void Scale(double Value)
        {
            Point prevPoint = new Point(0, 0);
            for (int i = 0; i < points.Length; i++)
            {
                prevPoint = points[i];
                points[i] = new Point((int)(prevPoint.X * Value), (int)(prevPoint.Y * Value));
                
            }
        }

        public void EnableRotateCenter(bool bEnable) {}
		public void SetRotateCenter(int cx, int cy) {}
		#endregion

		/// <summary>
		/// Draws the finished cylinder or a preview. With one click it draws the base ellipse sized
		/// by the pointer; with two it draws the whole shape with the pointer as the second center.
		/// With no clicks nothing is drawn.
		/// </summary>
		public void Draw(DrawTarget dt)
		{
			if(HasCompleted())
			{
				// Side lines start at the tangent points and are shifted by the axis vector
				// points[2] - points[0].
				Point[] arr = tangentPoint(points[0],points[1],points[2]);
				dt.DrawLine(arr[0].X, arr[0].Y, arr[0].X + points[2].X - points[0].X,arr[0].Y + points[2].Y - points[0].Y);
				dt.DrawLine(arr[1].X, arr[1].Y, arr[1].X + points[2].X - points[0].X,arr[1].Y + points[2].Y - points[0].Y);
				
				Point wh = getWH(points[0], points[1]);
				dt.DrawEclipse(points[0].X - wh.X, points[0].Y - wh.Y, 2 * wh.X, 2 * wh.Y );
				// Angles of the tangent points around the base center, moved into [0, 2π) so they
				// compare as plain numbers; the two points mirror each other through the center,
				// so the angles differ by π.
				double a1 = Math.Atan2(arr[0].Y - points[0].Y, arr[0].X - points[0].X);
				if(a1 < 0)
					a1 = 2*Math.PI + a1;
				double a2 = Math.Atan2(arr[1].Y - points[0].Y, arr[1].X - points[0].X);
				if(a2 < 0)
					a2 = 2*Math.PI + a2;
				// Angle of the direction from the second center back toward the base center, in
				// the same range.
				double t = Math.Atan2(points[0].Y - points[2].Y, points[0].X - points[2].X);
				if(t < 0)
					t = 2*Math.PI + t;
				double realBigAngle;
				double realSmallAngle;
				if(a1 > a2) 
				{
					realBigAngle = a1;
					realSmallAngle = a2;
				}
				else
				{
					realBigAngle = a2;
					realSmallAngle = a1;
				}

				// Converts the angles to degrees for the arc calls.
				float smallAngle = (float)(realSmallAngle*180/Math.PI);
				float bigAngle = (float)(realBigAngle*180/Math.PI);
				float current = (float)(t*180/Math.PI);
				// The second ellipse has the same radii as the base and is centered on points[2].
				Rectangle drawArea = new Rectangle(points[2].X - wh.X, points[2].Y - wh.Y, 2 * wh.X, 2 * wh.Y);
				// If the direction back toward the base falls between the two tangent angles, the
				// 180-degree sweep from smallAngle faces the base and goes to DrawBrokenArc, while
				// the opposite half is drawn solid. Otherwise the same split starts from bigAngle.
				// Example: tangents at 0 and 180 with current at 270 take the second branch. When
				// current equals either angle, no arc of the second ellipse is drawn.
				if(smallAngle < current && current < bigAngle)
				{
					dt.DrawBrokenArc(drawArea, smallAngle, 180);
					dt.DrawArc(drawArea, smallAngle,-180);
				}
				else if(! (smallAngle == current || bigAngle == current))
				{
					dt.DrawBrokenArc(drawArea, bigAngle, 180);
					dt.DrawArc(drawArea, bigAngle,-180);
				}
			}
			else if(counter==1)
			{
				// Preview while the radii are being chosen: currentPoint plays the role of
				// points[1].
				Point wh = getWH(points[0], currentPoint);
				dt.DrawEclipse(points[0].X - wh.X, points[0].Y -wh.Y, 2 * wh.X, 2 * wh.Y);
			}
			else if(counter == 2)
			{
				// Preview while the axis is being chosen: the same steps as the complete case,
				// with currentPoint standing in for points[2].
				Point[] arr = tangentPoint(points[0],points[1],currentPoint);
				dt.DrawLine(arr[0].X, arr[0].Y, arr[0].X + currentPoint.X - points[0].X,arr[0].Y + currentPoint.Y - points[0].Y);
				
				dt.DrawLine(arr[1].X, arr[1].Y, arr[1].X + currentPoint.X - points[0].X,arr[1].Y + currentPoint.Y - points[0].Y);
				
				Point wh = getWH(points[0], points[1]);
				dt.DrawEclipse(points[0].X - wh.X, points[0].Y - wh.Y, 2 * wh.X, 2 * wh.Y );


				double a1 = Math.Atan2(arr[0].Y - points[0].Y, arr[0].X - points[0].X);
				if(a1 < 0)
					a1 = 2*Math.PI + a1;
				double a2 = Math.Atan2(arr[1].Y - points[0].Y, arr[1].X - points[0].X);
				if(a2 < 0)
					a2 = 2*Math.PI + a2;
				double t = Math.Atan2(points[0].Y - currentPoint.Y, points[0].X - currentPoint.X);
				if(t < 0)
					t = 2*Math.PI + t;
				double realBigAngle;
				double realSmallAngle;
				if(a1 > a2) 
				{
					realBigAngle = a1;
					realSmallAngle = a2;
				}
				else
				{
					realBigAngle = a2;
					realSmallAngle = a1;
				}

				float smallAngle = (float)(realSmallAngle*180/Math.PI);
				float bigAngle = (float)(realBigAngle*180/Math.PI);
				float current = (float)(t*180/Math.PI);
				Rectangle drawArea = new Rectangle(currentPoint.X - wh.X, currentPoint.Y - wh.Y, 2 * wh.X, 2 * wh.Y);
				if(smallAngle < current && current < bigAngle)
				{
					dt.DrawBrokenArc(drawArea, smallAngle, 180);
					dt.DrawArc(drawArea, smallAngle,-180);
				}
				else if(! (smallAngle == current || bigAngle == current))
				{
					dt.DrawBrokenArc(drawArea, bigAngle, 180);
					dt.DrawArc(drawArea, bigAngle,-180);
				}

			}
		}

        /// <summary>
        /// Writes nothing until the shape is complete. Otherwise it emits one g element holding a
        /// defs/shape record of the type name and the three raw points, followed by SVG line,
        /// ellipse and path elements that reproduce what Draw renders.
        /// </summary>
        public void SVGDraw(XmlWriter SVGWriter)
        {
            if (HasCompleted())
            {
                SVGWriter.WriteStartElement("g");
                SVGWriter.WriteStartElement("defs");
                SVGWriter.WriteStartElement("shape");
                
                // write type
                SVGWriter.WriteStartElement("type");
                SVGWriter.WriteString("cylinderdrawer");
                SVGWriter.WriteEndElement();

                // write FirstPoint
                SVGWriter.WriteStartElement("FirstPoint");
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(points[0].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(points[0].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();

                // write SecondPoint
                SVGWriter.WriteStartElement("SecondPoint");
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(points[1].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(points[1].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();

                // write ThirdPoint
                SVGWriter.WriteStartElement("ThirdPoint");
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(points[2].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(points[2].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();

                SVGWriter.WriteEndElement();// end shape
                SVGWriter.WriteEndElement();//end defs


                // Same tangent points as in Draw; the two line elements below are the side lines.
                Point[] arr = tangentPoint(points[0], points[1], points[2]);

                // line1
                SVGWriter.WriteStartElement("line");
                SVGWriter.WriteAttributeString("fill", "none");
                SVGWriter.WriteAttributeString("stroke", "black");
                SVGWriter.WriteAttributeString("stroke-width", "1");
                SVGWriter.WriteAttributeString("x1", arr[0].X.ToString());
                SVGWriter.WriteAttributeString("y1", arr[0].Y.ToString());
                SVGWriter.WriteAttributeString("x2", (arr[0].X + points[2].X - points[0].X).ToString());
                SVGWriter.WriteAttributeString("y2", (arr[0].Y + points[2].Y - points[0].Y).ToString());
                SVGWriter.WriteEndElement();

                // line2
                SVGWriter.WriteStartElement("line");
                SVGWriter.WriteAttributeString("fill", "none");
                SVGWriter.WriteAttributeString("stroke", "black");
                SVGWriter.WriteAttributeString("stroke-width", "1");
                SVGWriter.WriteAttributeString("x1", arr[1].X.ToString());
                SVGWriter.WriteAttributeString("y1", arr[1].Y.ToString());
                SVGWriter.WriteAttributeString("x2", (arr[1].X + points[2].X - points[0].X).ToString());
                SVGWriter.WriteAttributeString("y2", (arr[1].Y + points[2].Y - points[0].Y).ToString());
                SVGWriter.WriteEndElement();

                Point wh = getWH(points[0], points[1]);

                // ellipse
                SVGWriter.WriteStartElement("ellipse");
                SVGWriter.WriteAttributeString("fill", "none");
                SVGWriter.WriteAttributeString("stroke", "black");
                SVGWriter.WriteAttributeString("stroke-width", "1");
                SVGWriter.WriteAttributeString("cx", points[0].X.ToString());
                SVGWriter.WriteAttributeString("cy", points[0].Y.ToString());
                SVGWriter.WriteAttributeString("rx", wh.X.ToString());
                SVGWriter.WriteAttributeString("ry", wh.Y.ToString());
                SVGWriter.WriteEndElement();


                // calculate endpoints and starting points of arcs
                double a1 = Math.Atan2(arr[0].Y - points[0].Y, arr[0].X - points[0].X);
                if (a1 < 0)
                    a1 = 2 * Math.PI + a1;
                double a2 = Math.Atan2(arr[1].Y - points[0].Y, arr[1].X - points[0].X);
                if (a2 < 0)
                    a2 = 2 * Math.PI + a2;
                double t = Math.Atan2(points[0].Y - points[2].Y, points[0].X - points[2].X);
                if (t < 0)
                    t = 2 * Math.PI + t;
                double realBigAngle;
                double realSmallAngle;
                // start and end are the tangent points shifted onto the second ellipse: start
                // belongs to the smaller angle and end to the larger.
                Point start;
                Point end;
                if (a1 > a2)
                {
                    realBigAngle = a1;
                    start = new Point(arr[1].X + points[2].X - points[0].X, arr[1].Y + points[2].Y - points[0].Y);
                    realSmallAngle = a2;
                    end = new Point(arr[0].X + points[2].X - points[0].X, arr[0].Y + points[2].Y - points[0].Y);
                }
                else
                {
                    realBigAngle = a2;
                    end = new Point(arr[1].X + points[2].X - points[0].X, arr[1].Y + points[2].Y - points[0].Y);
                    realSmallAngle = a1;
                    start = new Point(arr[0].X + points[2].X - points[0].X, arr[0].Y + points[2].Y - points[0].Y);
                }

                float smallAngle = (float)(realSmallAngle * 180 / Math.PI);
                float bigAngle = (float)(realBigAngle * 180 / Math.PI);
                float current = (float)(t * 180 / Math.PI);

                // Each path is an elliptical arc command (A rx ry rotation large-arc sweep x y)
                // between the two shifted tangent points. Because those endpoints lie opposite
                // each other, both arcs are halves, and the sweep flag picks the side: the dashed
                // path uses sweep 1 and the solid one sweep 0.
                if (smallAngle < current && current < bigAngle)
                {                 
                    StringBuilder brokensb = new StringBuilder();
                    brokensb.Append('M');
                    brokensb.Append(start.X.ToString()).Append(" ").Append(start.Y.ToString()).Append(" ");
                    brokensb.Append("A").Append(wh.X.ToString()).Append(" ").Append(wh.Y.ToString()).Append(" ").Append(",");
                    brokensb.Append("0").Append(", ").Append("1").Append(", ");
                    brokensb.Append("1").Append(" ");
                    brokensb.Append(end.X.ToString()).Append(" ").Append(end.Y.ToString());
                    SVGWriter.WriteStartElement("path");
                    SVGWriter.WriteAttributeString("fill", "none");
                    SVGWriter.WriteAttributeString("stroke", "black");
                    SVGWriter.WriteAttributeString("stroke-width", "1");
                    SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
                    SVGWriter.WriteAttributeString("d", brokensb.ToString());
                    SVGWriter.WriteEndElement();

                    StringBuilder normalsb = new StringBuilder();
                    normalsb.Append('M');
                    normalsb.Append(start.X.ToString()).Append(" ").Append(start.Y.ToString()).Append(" ");
                    normalsb.Append("A").Append(wh.X.ToString()).Append(" ").Append(wh.Y.ToString()).Append(" ").Append(",");
                    normalsb.Append("0").Append(",").Append("0").Append(",");
                    normalsb.Append("0").Append(" ");
                    normalsb.Append(end.X.ToString()).Append(" ").Append(end.Y.ToString());
                    SVGWriter.WriteStartElement("path");
                    SVGWriter.WriteAttributeString("fill", "none");
                    SVGWriter.WriteAttributeString("stroke", "black");
                    SVGWriter.WriteAttributeString("stroke-width", "1");
                    SVGWriter.WriteAttributeString("d", normalsb.ToString());
                    SVGWriter.WriteEndElement();
                    
                }
                else
                {              
                    // the paths begin & end points are switched when they are written
                    StringBuilder brokensb = new StringBuilder();
                    // This branch also handles current equal to either tangent angle, a case in
                    // which Draw leaves the second ellipse out.
                    brokensb.Append('M');
                    brokensb.Append(end.X.ToString()).Append(" ").Append(end.Y.ToString()).Append(" ");
                    brokensb.Append("A").Append(wh.X.ToString()).Append(" ").Append(wh.Y.ToString()).Append(" ").Append(",");
                    brokensb.Append("0").Append(", ").Append("1").Append(", ");
                    brokensb.Append("1").Append(" ");
                    brokensb.Append(start.X.ToString()).Append(" ").Append(start.Y.ToString());
                    SVGWriter.WriteStartElement("path");
                    SVGWriter.WriteAttributeString("fill", "none");
                    SVGWriter.WriteAttributeString("stroke", "black");
                    SVGWriter.WriteAttributeString("stroke-width", "1");
                    SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
                    SVGWriter.WriteAttributeString("d", brokensb.ToString());
                    SVGWriter.WriteEndElement();

                    StringBuilder normalsb = new StringBuilder();
                    normalsb.Append('M');
                    normalsb.Append(end.X.ToString()).Append(" ").Append(end.Y.ToString()).Append(" ");
                    normalsb.Append("A").Append(wh.X.ToString()).Append(" ").Append(wh.Y.ToString()).Append(" ").Append(",");
                    normalsb.Append("0").Append(",").Append("0").Append(",");
                    normalsb.Append("0").Append(" ");
                    normalsb.Append(start.X.ToString()).Append(" ").Append(start.Y.ToString());
                    SVGWriter.WriteStartElement("path");
                    SVGWriter.WriteAttributeString("fill", "none");
                    SVGWriter.WriteAttributeString("stroke", "black");
                    SVGWriter.WriteAttributeString("stroke-width", "1");
                    SVGWriter.WriteAttributeString("d", normalsb.ToString());
                    SVGWriter.WriteEndElement();
                }
                // Closes the g element opened at the start.
                SVGWriter.WriteEndElement();
            }          
        }
	}
}

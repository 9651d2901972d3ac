/*
 * Builds shapes point by point and renders them onto a GDI+ surface. A ShapeDrawer takes clicks
 * through NextPoint until HasCompleted is true. Meanwhile CurrentPoint supplies the cursor
 * position that Draw and DrawInfo use for a live preview, and NewShapeDrawer hands back an empty
 * drawer for the next shape. ShapeDrawerList keeps drawers in stacking order and merges their
 * bounds. GraphicsTarget carries out DrawTarget calls on a Graphics, approximating rotated
 * ellipses by polygons and polylines. CircleTangentDrawer draws a line and a circle touching it,
 * and ThreeDimensionDrawer holds three points with protected geometry helpers and virtual drawing
 * members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	interface ShapeDrawer : Drawable 
	{
		void NextPoint(int x, int y);//提供下一个数据点
		void CurrentPoint(int x, int y);//提供跟随点，currentP=(x,y);
		/// <summary>
		/// Both drawers here return (x, y) unchanged.
		/// </summary>
		Point ModifyPoint(int x, int y);
		bool HasCompleted();
		ShapeDrawer NewShapeDrawer();
		Rectangle GetDrawArea();
		bool IsIncluded(int X, int Y);
		void SetPos(int dx, int dy);
		void SetAngle(double angle);
		/// <summary>
		/// CircleTangentDrawer returns 2, the number of points its GetDrawPoint queue holds;
		/// ThreeDimensionDrawer returns 0 and a null queue.
		/// </summary>
		int NumberOfTop();
		Queue GetDrawPoint();
		void DrawInfo(DrawTarget target);
		void Scale(double Value);
		void EnableRotateCenter(bool bEnable);
		void SetRotateCenter(int cx, int cy);
	}

	/// <summary>
	/// An ArrayList whose order is the stacking order. MoveToForeground puts a shape at index 0,
	/// MoveToBackground puts it at the end, and the two order methods move it one step toward those
	/// ends. An item that is not a ShapeDrawer makes the foreach casts throw.
	/// </summary>
	internal class ShapeDrawerList : ArrayList
	{
		public ShapeDrawerList() : base() {}
		public ShapeDrawerList(ArrayList al) : base(al) {}

		/// <summary>
		/// Unions the drawers' rectangles. On an empty list the sentinels stay at int.MaxValue and
		/// int.MinValue, so left &gt; right and a zero rectangle is returned instead of an
		/// overflowing width.
		/// </summary>
		public Rectangle GetDrawArea()
		{
			int left=int.MaxValue, top=int.MaxValue;
			int right=int.MinValue, bottom=int.MinValue;
			foreach(ShapeDrawer sd in this)
			{
				Rectangle rect = sd.GetDrawArea();
				if(left > rect.Left)	left = rect.Left;
				if(top > rect.Top)		top = rect.Top;
				if(right < rect.Right)	right = rect.Right;
				if(bottom < rect.Bottom) bottom = rect.Bottom;
			}
			if(left > right || top > bottom)
				return new Rectangle(0,0,0,0);
			return new Rectangle(left, top, right-left, bottom - top);
		}

		/// <summary>
		/// Matches by reference (== on an interface type) and removes only the first match. It
		/// returns at once, so the ArrayList enumerator is never advanced after the list changes,
		/// which would throw.
		/// </summary>
		public bool RemoveShape(ShapeDrawer shape)
		{
			foreach(ShapeDrawer sd in this)
			{
				if( sd == shape )
				{
					Remove(sd);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false and leaves the list untouched when the shape is absent; otherwise the
		/// shape ends up at index 0.
		/// </summary>
		public bool MoveToForeground(ShapeDrawer sd)
		{
			if(RemoveShape(sd) == false) 
				return false;
			Insert(0, sd);
			return true;
		}
		public bool MoveToBackground(ShapeDrawer sd)
		{
			if(RemoveShape(sd) == false)
				return false;
			Add(sd);
			return true;
		}

		/// <summary>
		/// Moves the shape one slot toward index 0; a shape already first is reinserted at 0 and
		/// stays put. For [A,B,C], IncreaseOrder(C) removes C from index 2 and inserts it at 1,
		/// giving [A,C,B].
		/// </summary>
		public bool IncreaseOrder(ShapeDrawer sd)
		{
			int index = IndexOf(sd);
			if(index == -1) 
				return false;
			RemoveShape(sd);
			int n =index - 1;
			if( n < 0)
				n = 0;
			Insert(n, sd);
			return true;
		}

		public bool DecreaseOrder(ShapeDrawer sd)
		{
			int index = IndexOf(sd);
			if(index == -1) 
				return false;
			RemoveShape(sd);
			// After the removal Count is one less, so capping n at Count keeps a last shape last.
			// For [A,B,C], DecreaseOrder(C) removes at 2, n = 3 is capped to 2 and the list is
			// unchanged, while DecreaseOrder(B) gives [A,C,B].
			int n = index + 1;
			if( n > Count)
				n = Count;
			Insert(n, sd);
			return true;
		}
	}

	/// <summary>
	/// Draws on a Graphics passed in from outside, using one black pen of width 1 for solid
	/// strokes. Dashed strokes and fonts get their own objects per call, which are disposed.
	/// pointSize is the half-size of point markers.
	/// </summary>
	internal class GraphicsTarget :DrawTarget
	{
		private Graphics graphics;
		private Pen pen;
		private int pointSize = 2;

		public GraphicsTarget(Graphics g)
		{
			graphics = g;
			pen = new Pen(Color.FromArgb(0,0,0), 1);
		}

		public void DrawLine(int x1, int y1, int x2, int y2)
		{
			graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawLine(Point p1, Point p2)
		{
			DrawLine(p1.X, p1.Y, p2.X, p2.Y);
		}

		public void DrawPolygon(Point[] points)
		{
			graphics.DrawPolygon(pen, points);
		}

		public void DrawString(string str, int x, int y,int size)
		{
			// A new Arial font of the given size is made and disposed on every call, and text is
			// always black; the overload below uses size 10.
			using (Font ft = new Font("Arial", size))
				graphics.DrawString(str, ft, System.Drawing.Brushes.Black , x, y);
		}

		public void DrawString(string str, int x, int y)
		{
			DrawString(str, x, y,10);
		}

		/// <summary>
		/// Here (x, y) is the top-left of the bounding box, as in Graphics.DrawEllipse; the rotated
		/// overloads below take the same box.
		/// </summary>
		public void DrawEclipse(int x, int y, int width, int height)
		{
			graphics.DrawEllipse(pen, x, y, width, height);
		}

		/// <summary>
		/// Rotates about the centre of the box, so the ellipse turns in place.
		/// </summary>
		public void DrawEclipse(int x, int y, int width, int height, double angle)
		{
			Point rotateCenter = new Point(x + width / 2, y + height / 2);
			DrawEclipse(x, y, width, height, rotateCenter, angle);
		}

		/// <summary>
		/// Approximates the ellipse by a closed polygon of 4a+3 points, one per whole x step in
		/// each quadrant, then turns every point by angle radians (passed straight to Math.Cos and
		/// Math.Sin). Integer halving means an odd width loses a pixel: width 5 gives a = 2.
		/// </summary>
		public void DrawEclipse(int x, int y, int width, int height, Point rotateCenter, double angle)
		{
			Point center = new Point(x + width / 2, y + height / 2);
			int a = width / 2, b = height / 2;
			double[,] tmpPoints =  new double[2, 4 * a + 3];
			int z = 0;
			// Each pass fills one x in all four quadrants, placed so the array runs around the
			// ellipse and both ends are (cx+a, cy), closing the polygon. For a = b = 1 the seven
			// points are (cx+1,cy), (cx,cy+1) twice, (cx-1,cy), (cx,cy-1) twice, and (cx+1,cy);
			// index 2a+1 is written twice with the same value.
			for(int i = a; i >= 0; i--)
			{
				int tmpx = i;
				// The y value comes from the ellipse equation y = b*sqrt(a^2-x^2)/a. When width is
				// below 2, a is 0 and the ellipse is a vertical line of half-height b.
				double tmpy = a == 0 ? b : b * (Math.Sqrt(Math.Pow(a, 2) - Math.Pow(tmpx, 2)) / a );

				tmpPoints[0, z] = center.X + tmpx;					tmpPoints[1, z] = center.Y + tmpy;
				tmpPoints[0, 2 * a + 1 - z] = center.X - tmpx;		tmpPoints[1, 2 * a + 1 - z] = center.Y + tmpy;
				tmpPoints[0, 2 * a + 1 + z] = center.X - tmpx;		tmpPoints[1, 2 * a + 1 + z] = center.Y - tmpy;
				tmpPoints[0, 4 * a + 2 - z] = center.X + tmpx;		tmpPoints[1, 4 * a + 2 - z] = center.Y - tmpy;
				z++;
			}
			Point[] points = new Point[4 * a + 3];
			z = 0;
			for(int i = 0; i < 4*a + 3; i++)
			{
				// Points are rotated about rotateCenter and shifted back by it.
				double newX = tmpPoints[0, i] - rotateCenter.X, newY = tmpPoints[1, i] - rotateCenter.Y;
				// The cast truncates toward zero after rotation, before rotateCenter is added
				// back.
				int tmpX = (int)(newX * Math.Cos(angle) - newY * Math.Sin(angle));
				int tmpY = (int)(newX * Math.Sin(angle) + newY * Math.Cos(angle));

				tmpX += rotateCenter.X;
				tmpY += rotateCenter.Y;

				points[z++] = new Point(tmpX, tmpY);
			}
			DrawPolygon(points);
		}

		public void DrawEllipse( int x, int y, int width, int height, double angle )
		{
			DrawEllipse( x, y, width, height, angle, 0, 360 );
		}

		/// <summary>
		/// Unlike DrawEclipse, (x, y) here is the centre and width and height are the radii along x
		/// and y. beginAngle and endAngle are degrees converted with MathUtil.AngleToRadian, and
		/// the arc is then turned about (x, y) by MathUtil.affine with angle. The result is an open
		/// polyline.
		/// </summary>
		public void DrawEllipse( int x, int y, int width, int height, double angle, int beginAngle, int endAngle )
		{
			// A zero or negative radius draws nothing. This also keeps the point count at 4 or
			// more, so points.Length - 1 below is never zero.
			if( width <= 0 || height <= 0 )
				return;
			// Swapped so total is never negative and the arc starts at the smaller angle.
			if( beginAngle > endAngle )
			{
				int a = beginAngle;
				beginAngle = endAngle;
				endAngle = a;
			}

			// The sample count grows with size. Radii 10 and 5 give 30 points, and from 0 to 90
			// degrees consecutive samples are 90/29, about 3.1 degrees, apart.
			Point[] points = new Point[2*(width+height)];
			int total = endAngle - beginAngle;

			for( int i = 0 ; i < points.Length ; i++ )
			{
				// i / (Length - 1) runs from 0 to 1 inclusive, so the first and last samples land
				// exactly on beginAngle and endAngle.
				double current = beginAngle + (double)i / (double)(points.Length -1) * total;
				double g = MathUtil.AngleToRadian( current );
				double tempX = x + width * Math.Cos( g );
				double tempY = y + height * Math.Sin( g );
				points[i] = new Point( (int)tempX, (int)tempY );
			}

			Point[] newPoints = new Point[points.Length];
			for( int i = 0 ; i < points.Length ; i++ )
			{
				Point p = MathUtil.affine( points[i], new Point( x, y ), angle );
				newPoints[i] = new Point( p.X, p.Y );
			}

			graphics.DrawLines( pen, newPoints );
		}

		/// <summary>
		/// Draws a sector: two radii from the centre (x, y) to the turned arc ends, then the arc
		/// itself through DrawEllipse with the same centre, radii and angle.
		/// </summary>
		public void DrawFan( int x, int y, int width, int height, double angle, int beginAngle, int endAngle )
		{
			double tempX = x + width * Math.Cos( MathUtil.AngleToRadian( beginAngle ) );
			double tempY = y + height * Math.Sin( MathUtil.AngleToRadian( beginAngle ) );
			Point p1 = new Point( (int)tempX, (int)tempY );
			tempX = x + width * Math.Cos( MathUtil.AngleToRadian( endAngle ) );
			tempY = y + height * Math.Sin( MathUtil.AngleToRadian( endAngle ) );
			Point p2 = new Point( (int)tempX, (int)tempY );

			Point[] points = new Point[]{p1, p2};
			foreach( Point p in points )
			{
				Point newPoint = MathUtil.affine( p, new Point( x, y ), angle );
				DrawLine( x, y, newPoint.X, newPoint.Y );
			}
			DrawEllipse( x, y, width, height, angle, beginAngle, endAngle );
		}

		/// <summary>
		/// A diagonal cross whose arms reach pointSize pixels each way, so 5 by 5 pixels with
		/// pointSize 2.
		/// </summary>
		public void DrawPoint(int x, int y)
		{
			graphics.DrawLine(pen, new Point(x - pointSize, y - pointSize), new Point(x + pointSize, y + pointSize));
			graphics.DrawLine(pen, new Point(x - pointSize, y + pointSize), new Point(x + pointSize, y - pointSize));
		}

		public void DrawArc(Rectangle rect, float startAngle, float sweepAngle)
		{
			graphics.DrawArc(pen, rect, startAngle, sweepAngle);
		}

		/// <summary>
		/// Joins consecutive points as an open polyline; an array with fewer than two points draws
		/// nothing.
		/// </summary>
		public void DrawEllipseArc(Point[] points)
		{
			int pNumber = points.Length;
			for(int i=0; i<pNumber-1; i++)
				graphics.DrawLine(pen, points[i], points[i+1]);
		}

		/// <summary>
		/// Uses a one-off black dashed pen of the default width 1, disposed after the call; the two
		/// DrawBrokenLine overloads do the same for straight segments.
		/// </summary>
		public void DrawBrokenArc(Rectangle rect, float startAngle, float sweepAngle)
		{
			using (Pen brokenPen=new Pen(Color.Black))
			{
				brokenPen.DashStyle=DashStyle.Dash;
				graphics.DrawArc(brokenPen, rect, startAngle, sweepAngle);
			}
		}
		public void DrawBrokenLine(int x1, int y1, int x2, int y2)
		{
			using (Pen brokenPen=new Pen(Color.Black))
			{
				brokenPen.DashStyle=DashStyle.Dash;
				graphics.DrawLine(brokenPen, x1, y1, x2, y2);
			}
		}
		public void DrawBrokenLine(Point p1, Point p2)
		{
			using (Pen brokenPen=new Pen(Color.Black))
			{
				brokenPen.DashStyle=DashStyle.Dash;
				graphics.DrawLine(brokenPen, p1, p2);
			}
		}
			/// <summary>
			/// Outline circle of diameter 2*pointSize centred on (x, y); DrawBlackPoint fills the
			/// same circle with the pen's brush.
			/// </summary>
			public void DrawCirclePoint(int x, int y)
		{
			graphics.DrawEllipse(pen, x-pointSize, y-pointSize, 2*pointSize, 2*pointSize);
		}
		public void DrawBlackPoint(int x, int y)
		{
			graphics.FillEllipse(pen.Brush, x-pointSize, y-pointSize, 2*pointSize, 2*pointSize);
		}
	}

	/// <summary>
	/// Builds a line from the first two clicks and a circle centred on the third click. The radius
	/// is that click's distance to the line through the first two, so the circle touches that line.
	/// counter counts accepted clicks from 0 to 3. The stored points stay unrotated, and getPoints
	/// applies angle each time they are drawn, measured or exported.
	/// </summary>
	internal class CircleTangentDrawer: ShapeDrawer , Drawable
	{
		private int counter;
		private Point firstPoint, secondPoint, centerPoint;
		private Point currentPoint;

		//外部からRotateCenterを有効にするか設定する
		bool RotateCenterEnabled = true;
		/// <summary>
		/// Used by getPoints only when RotateCenterEnabled is false; when it is true the pivot is
		/// the centroid of the three points.
		/// </summary>
		Point RotateCenter=new Point(0, 0);		//回転の中心

		//角度と回転後の座標
		private double angle;
		/// <summary>
		/// Last result of getPoints; EnableRotateCenter copies it back into the stored points.
		/// </summary>
		private Point[] transformedPoint;

		public CircleTangentDrawer() { counter = 0; }

		/// <summary>
		/// Restores a finished shape from the same four values SVGDraw writes. counter 3 marks it
		/// complete, so NextPoint ignores later clicks.
		/// </summary>
		public CircleTangentDrawer(Point firstP, Point secondP, Point centerP, double angles){
			firstPoint = firstP;
			secondPoint = secondP;
			centerPoint = centerP;
			angle = angles;
			counter = 3;
		}

		public void NextPoint(int x, int y) 
		{
			// Points not yet clicked are set to the latest click, so every field holds a real
			// coordinate during the preview; after the third click, calls do nothing.
			if(counter == 0)
			{
				firstPoint = new Point(x,y);
				secondPoint = new Point(x,y);
				centerPoint = new Point(x,y);
				counter ++;
			}
			else if(counter == 1)
			{
				secondPoint = new Point(x,y);
				centerPoint = new Point(x, y);
				counter ++;
			}
			else if(counter == 2)
			{
				centerPoint = new Point(x, y);
				counter ++;
			}
		}

		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x,y);
		}

		public Point ModifyPoint(int x, int y)
		{
			return new Point(x, y);
		}

		public bool HasCompleted() 
		{
			if(counter >= 3) 
				return true;
			else
				return false;
		}

		public ShapeDrawer NewShapeDrawer()
		{
			return new CircleTangentDrawer();
		}

		/// <summary>
		/// A box around the circle at the rotated centre, widened to take in both rotated line
		/// ends, then grown by one pixel on the left and top. The radius comes from the unrotated
		/// points, which rotation leaves unchanged apart from truncation. For centre (10,10),
		/// radius 5 and line ends inside that box, the result is (4,4,11,11).
		/// </summary>
		public System.Drawing.Rectangle GetDrawArea()
		{
			int radius = Distance(firstPoint, secondPoint, centerPoint);
			Point[] points = getPoints();

			int left, right, top, bottom;
			left = points[2].X - radius;
			right = points[2].X + radius;
			top = points[2].Y - radius;
			bottom = points[2].Y + radius;

			for(int i=0; i<2; i++)
			{
				if( left > points[i].X)		left=points[i].X;
				if( right < points[i].X)	right=points[i].X;
				if( top > points[i].Y)		top=points[i].Y;
				if( bottom < points[i].Y)	bottom=points[i].Y;
			}
			return new System.Drawing.Rectangle(left-1, top-1, right-left+1, bottom-top+1);
		}

		public bool IsIncluded(int X, int Y)
		{
			System.Drawing.Rectangle rect = GetDrawArea();
			// A bounding-box test with strict comparisons, so a point on the box edge counts as
			// outside.
			return (X>rect.X && X<rect.Right && Y>rect.Y && Y<rect.Bottom);
		}

		public void SetPos(int dx, int dy)
		{
			// Moves the unrotated points; with the centroid pivot the drawn shape shifts by (dx,
			// dy), up to rounding.
			firstPoint.Offset(dx, dy);
			secondPoint.Offset(dx, dy);
			centerPoint.Offset(dx, dy);
		}

		public void SetAngle(double angle)
		{
			// In the centroid case getPoints passes angle straight to Math.Cos and Math.Sin, so
			// there it is in radians.
			this.angle = angle;
		}

		/// <summary>
		/// RotateCenterを適用するかを設定する
		/// </summary>
		/// <param name="bEnable">[in]RotateCenterを適用するか</param>
		public void EnableRotateCenter(bool bEnable)
		{
			// Bakes the current rotation into the stored points and zeroes angle, so the shape
			// keeps its on-screen position when the pivot mode changes. transformedPoint is set
			// only by getPoints, so GetDrawArea, GetDrawPoint, SVGDraw or a completed Draw must
			// run before this call.
			firstPoint = transformedPoint[0];
			secondPoint = transformedPoint[1];
			centerPoint = transformedPoint[2];
			angle=0;

			RotateCenterEnabled = bEnable;
		}

		/// <summary>
		/// 回転の中心座標の設定
		/// </summary>
		/// <param name="cx">[in]回転の中心座標(x)</param>
		/// <param name="cy">[in]回転の中心座標(y)</param>
		public void SetRotateCenter(int cx, int cy)
		{
			RotateCenter=new Point(cx, cy);
		}

		public void DrawInfo(DrawTarget target)
		{
			// With one click, shows the length from the first point to the cursor at their
			// midpoint. With two, shows the fixed line's length plus the integer radius the cursor
			// would give, 15 pixels up and left of the cursor. Lengths are rounded to
			// MathUtil.DigitAllowed() digits, and a finished shape shows nothing.
			if(counter == 1)
			{
				Point p1 = firstPoint, p2 = currentPoint;
				double sideLength = Math.Sqrt(Math.Pow(p1.X-p2.X, 2)+Math.Pow(p1.Y-p2.Y, 2));
				sideLength = Math.Round(sideLength, MathUtil.DigitAllowed());
				target.DrawString(sideLength.ToString(), (p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
			}
			else if(counter == 2)
			{
				Point p1 = firstPoint, p2 = secondPoint;
				double sideLength = Math.Sqrt(Math.Pow(p1.X-p2.X, 2)+Math.Pow(p1.Y-p2.Y, 2));
				sideLength = Math.Round(sideLength, MathUtil.DigitAllowed());
				target.DrawString(sideLength.ToString(), (p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
				
				int radius = Distance(firstPoint, secondPoint, currentPoint);
				target.DrawString(radius.ToString(), currentPoint.X-15, currentPoint.Y-15);
			}
		}

		public void Scale(double Value)
		{
			// Scales about the origin (0,0), not about the shape, truncating each coordinate:
			// (15,7) by 0.5 becomes (7,3).
			Point p1 = firstPoint;
			Point p2 = secondPoint;
			Point p3 = centerPoint;
			firstPoint = new Point((int)(p1.X * Value), (int)(p1.Y * Value));
			secondPoint = new Point((int)(p2.X * Value), (int)(p2.Y * Value));
			centerPoint = new Point((int)(p3.X * Value), (int)(p3.Y * Value));
		}

		public int NumberOfTop()
		{
			return 2;
		}

		public Queue GetDrawPoint()
		{
			// Queues the rotated line ends, first then second; the rotated centre is left out.
			Point[] points = getPoints();
			Queue pointQue = new Queue();
			pointQue.Enqueue(points[0]);
			pointQue.Enqueue(points[1]);
			return pointQue;
		}

		public void Draw(DrawTarget dt)
		{
			// A finished shape uses rotated points. The previews use the raw clicks and the
			// cursor, so angle has no effect before the third click. DrawEclipse takes the
			// top-left of the circle's box, hence centre minus radius.
			if(HasCompleted()){
				int radius = Distance(firstPoint, secondPoint, centerPoint);
				Point[] points = getPoints();
				dt.DrawLine(points[0].X, points[0].Y, points[1].X, points[1].Y);
				dt.DrawEclipse(points[2].X-radius, points[2].Y-radius, 2*radius, 2*radius);
			}
			else if(counter == 1)
				dt.DrawLine(firstPoint.X, firstPoint.Y, currentPoint.X, currentPoint.Y);
			else if(counter == 2)
			{
				dt.DrawLine(firstPoint.X, firstPoint.Y, secondPoint.X, secondPoint.Y);
				int radius = Distance(firstPoint, secondPoint, currentPoint);
				dt.DrawEclipse(currentPoint.X-radius, currentPoint.Y-radius, 2*radius, 2*radius);
			}
		}

		public void SVGDraw(XmlWriter SVGWriter)
		{
			// Writes a g element that holds, inside defs, the raw points and angle in the order
			// the four-argument constructor takes them. It follows them with an SVG line and
			// circle at the rotated coordinates. Each WriteEndElement closes the most recently
			// opened element, so the calls must stay paired.
			SVGWriter.WriteStartElement("g");
			
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("circletangentdrawer");
			SVGWriter.WriteEndElement();

			SVGWriter.WriteStartElement("firstpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString( firstPoint.X.ToString() );
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString( firstPoint.Y.ToString() );
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();

			SVGWriter.WriteStartElement("secondpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString( secondPoint.X.ToString() );
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString( secondPoint.Y.ToString() );
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();

			SVGWriter.WriteStartElement("centerpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString( centerPoint.X.ToString() );
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString( centerPoint.Y.ToString() );
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();

			SVGWriter.WriteStartElement("rotateangle");
			SVGWriter.WriteString( angle.ToString() );
			SVGWriter.WriteEndElement();

			SVGWriter.WriteEndElement();	//shapeの終わり
			SVGWriter.WriteEndElement();	//defsの終わり

			//直線と円を描く, turned as on screen
			Point[] points = getPoints();
			SVGWriter.WriteStartElement("line");
			SVGWriter.WriteAttributeString("fill", "none");
			SVGWriter.WriteAttributeString("stroke", "black");
			SVGWriter.WriteAttributeString("stroke-width", "1");
			SVGWriter.WriteAttributeString("x1", points[0].X.ToString() );
			SVGWriter.WriteAttributeString("y1", points[0].Y.ToString() );
			SVGWriter.WriteAttributeString("x2", points[1].X.ToString() );
			SVGWriter.WriteAttributeString("y2", points[1].Y.ToString() );
			SVGWriter.WriteEndElement();

			int radius = Distance(firstPoint, secondPoint, centerPoint);
			SVGWriter.WriteStartElement("circle");
			SVGWriter.WriteAttributeString("fill", "none");
			SVGWriter.WriteAttributeString("stroke", "black");
			SVGWriter.WriteAttributeString("stroke-width", "1");
			SVGWriter.WriteAttributeString("cx", points[2].X.ToString() );
			SVGWriter.WriteAttributeString("cy", points[2].Y.ToString() );
			SVGWriter.WriteAttributeString("r", radius.ToString() );
			SVGWriter.WriteEndElement();

			SVGWriter.WriteEndElement();	//<g>の終り
		}

		//回転を考えて点の座標を返してくれる
		private Point[] getPoints()
		{
			int radius = Distance(firstPoint, secondPoint, centerPoint);
			// The sums are divided as ints before becoming doubles, so x values 1, 2 and 2 give a
			// pivot x of 1, not 1.67.
			double tempCX = (firstPoint.X + secondPoint.X + centerPoint.X)/3;
			double tempCY = (firstPoint.Y + secondPoint.Y + centerPoint.Y)/3;

			Point[] points = new Point[3];
			points[0] = firstPoint;		points[1] = secondPoint;		points[2] = centerPoint;
			for(int i=0; i<3; i++)
			{
				// With RotateCenterEnabled true the pivot is the centroid above; with it false the
				// pivot is the RotateCenter field, applied through MathUtil.affine.
				if(RotateCenterEnabled)
				{
					double tempX = points[i].X - tempCX;
					double tempY = points[i].Y - tempCY;
					double tempPX = tempX * Math.Cos(angle) - tempY * Math.Sin(angle);
					double tempPY = tempX * Math.Sin(angle) + tempY * Math.Cos(angle);

					points[i] = new Point((int)(tempCX + tempPX), (int)(tempCY + tempPY));
				}
				else
				{
					Point[] tmpPoint = new Point[] { points[i] };
					Point center=RotateCenter;
					Point[] rotPoint=MathUtil.affine(tmpPoint, center, angle);
					points[i] = rotPoint[0];
				}
			}
			// Every call recomputes from the stored points and caches the result for
			// EnableRotateCenter.
			transformedPoint = points;
			return points;
		}

		/// <summary>
		/// 直線と点の距離を求める関数
		/// </summary>
		/// <param name="first">始点</param>
		/// <param name="second">終点</param>
		/// <param name="center">見たい点</param>
		private int Distance(Point first, Point second, Point center)
		{
			double a = (first.Y - second.Y), b = (second.X - first.X);
			double c = second.Y * first.X - second.X * first.Y;
			// This is the distance from the point to the line, |ax+by+c|/sqrt(a^2+b^2). For
			// example, the line (0,0)-(10,0) and the point (3,4) give 4. Two equal line points
			// give no line, and 0.
			if (a == 0 && b == 0)
				return 0;
			double dist = (a * center.X + b * center.Y + c) / Math.Sqrt(Math.Pow(a,2)+Math.Pow(b,2));
			// The sign only tells the side of the line and is dropped; the cast truncates, so 4.9
			// becomes radius 4.
			dist = Math.Abs(dist);
			return (int)dist;
		}
	}

	/// <summary>
	/// Holds three clicked points. The first two give the corners of an axis-aligned rectangle, and
	/// the third is where a copy of that rectangle is centred, as GetDrawArea computes. Its drawing
	/// members are virtual. Its protected helpers give rectangle corners, mirrored points,
	/// centroids, line sides, lengths and midpoints.
	/// </summary>
	internal class ThreeDimensionDrawer: ShapeDrawer , Drawable
	{
		protected Point[] points;
		protected Point currentPoint;
		protected int counter;

		public ThreeDimensionDrawer()
		{
			counter = 0;
			points = new Point[3];
		}
		
		public ThreeDimensionDrawer(Point p1, Point p2, Point p3)
		{
			counter = 3;
			points = new Point[3];
			points[0] = p1; 	points[1] = p2; 	points[2] = p3;
		}
		
		/// <summary>
		/// Returns corners in the order top-left, top-right, bottom-right, bottom-left, whatever
		/// the order of the inputs: (10,4) and (0,0) give (0,0), (10,0), (10,4), (0,4).
		/// </summary>
		protected Point[] GetRectanglePoint(Point first, Point second)
		{
			Point[] tmpPoints = new Point[4];
			int left, right, top, bottom;
			if(first.X <= second.X){
				left = first.X;
				right = second.X;
			}
			else{
				left = second.X;
				right = first.X;
			}
			if(first.Y <= second.Y){
				top = first.Y;
				bottom = second.Y;
			}
			else{
				top = second.Y;
				bottom = first.Y;
			}
			tmpPoints[0] = new Point(left, top);
			tmpPoints[1] = new Point(right, top);
			tmpPoints[2] = new Point(right, bottom);
			tmpPoints[3] = new Point(left, bottom);

			return tmpPoints;
		}

		protected Point TrianglePoint(Point top, Point side)
		{
			// Mirrors side across the vertical line through top, keeping side's y: top (5,0) and
			// side (8,6) give (2,6).
			return new Point(top.X * 2 - side.X, side.Y);
		}

		//重心とやらをだす
		protected Point TriangleCenterPoint(Point first, Point second, Point third)
		{
			// Integer division truncates toward zero: x values 0, 1 and 1 give 0.
			int cx = (first.X + second.X + third.X)/3;
			int cy = (first.Y + second.Y + third.Y)/3;
			return new Point(cx, cy);
		}


		/// <summary>
		/// 3点を結ぶ線分の３角形から見たある点に対する方向を求める。
		/// </summary>
		/// <param name="first">直線の始点</param>
		/// <param name="second">直線の終点</param>
		/// <param name="test">テストする点</param>
		/// <returns>1なら右側,0なら線分上,-1なら左側</returns>
		protected int SideOfLine(Point first, Point second, Point test)
		{
			// The sum is the negated cross product of (second - first) and (test - first). For
			// first (0,0), second (10,0) and test (5,5): a = 0, b = -10 and c = 0, the sum is -50,
			// and -1 is returned.
			int a = (second.Y - first.Y), b = (first.X - second.X);
			int c = second.X*first.Y - first.X*second.Y;
			if(test.X*a + test.Y*b + c > 0)	return 1;
			else if(test.X*a + test.Y*b + c < 0) return -1;
			else return 0;
		}

		protected double SideLength(Point firstPoint, Point secondPoint)
		{
			return Math.Sqrt(Math.Pow(firstPoint.X-secondPoint.X, 2) + Math.Pow(firstPoint.Y-secondPoint.Y, 2));
		}

		protected Point SideCenterPoint(Point firstPoint, Point secondPoint)
		{
			// Integer division, so (0,0) and (5,3) give (2,1).
			return new Point( (firstPoint.X + secondPoint.X)/2, (firstPoint.Y + secondPoint.Y)/2 );
		}

		public void NextPoint(int x, int y) 
		{
			// Fills points in click order; a fourth click and any later ones are ignored.
			if(counter < 3){
				points[counter] = new Point(x,y);
				counter ++;
			}
		}

		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x,y);
		}

		public Point ModifyPoint(int x, int y)
		{
			return new Point(x, y);
		}

		public bool HasCompleted() 
		{
			if(counter >= 3) 
				return true;
			else
				return false;
		}

		/// <summary>
		/// Virtual, so a subclass can return a fresh drawer of its own kind.
		/// </summary>
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new ThreeDimensionDrawer();
		}

		public virtual System.Drawing.Rectangle GetDrawArea()
		{
			// Bounds both rectangles: the one spanned by points 0 and 1, and that rectangle moved
			// so its centre (the corner average) lands on point 2. With (0,0), (10,4) and (20,10)
			// the centre is (5,2), the copy spans (15,8) to (25,12), and the area is (0,0,25,12).
			// An unfinished drawer gives an empty rectangle, which IsIncluded never matches.
			if(HasCompleted())
			{
				Point[] points1 = GetRectanglePoint(this.points[0], this.points[1]);
				Point p = new Point( (points1[0].X + points1[1].X + points1[2].X + points1[3].X)/4, (points1[0].Y + points1[1].Y + points1[2].Y + points1[3].Y)/4 );

				Point[] points2 = new Point[4];
				for(int i=0; i<4; i++)
					points2[i] = new Point(points1[i].X + this.points[2].X -p.X, points1[i].Y + this.points[2].Y - p.Y);

				int left=int.MaxValue, top=int.MaxValue, right=int.MinValue, bottom=int.MinValue;
				for(int i=0; i<4; i++){
					if( left > points2[i].X)	left = points2[i].X;
					if( top > points2[i].Y)		top = points2[i].Y;
					if( right < points2[i].X)	right = points2[i].X;
					if( bottom < points2[i].Y)	bottom = points2[i].Y;

					if( left > points1[i].X)	left = points1[i].X;
					if( top > points1[i].Y)		top = points1[i].Y;
					if( right < points1[i].X)	right = points1[i].X;
					if( bottom < points1[i].Y)	bottom = points1[i].Y;
				}
				return new System.Drawing.Rectangle(left, top, right-left, bottom-top);
			}
			else
				return new System.Drawing.Rectangle();
		}

		public bool IsIncluded(int X, int Y)
		{
			System.Drawing.Rectangle rect = GetDrawArea();
			return (X>rect.X && X<rect.Right && Y>rect.Y && Y<rect.Bottom);
		}

		public void SetPos(int dx, int dy)
		{
			for(int i=0; i<3; i++)
				points[i].Offset(dx, dy);
		}

		public void SetAngle(double angle)
		{
		}

		public virtual int NumberOfTop()
		{
			return 0;
		}

		public virtual Queue GetDrawPoint()
		{
			// Returns null rather than an empty queue, in line with NumberOfTop's 0, so a caller
			// must check before enumerating.
			return null;
		}

		public virtual void DrawInfo(DrawTarget target)
		{
		}

		public void Scale(double Value)
		{
			// Only a finished drawer is scaled, about the origin with truncation, as in
			// CircleTangentDrawer.Scale.
			if(HasCompleted())
			{
				for(int i=0; i<3; i++)
				{
					Point p = points[i];
					points[i] = new Point((int)(p.X * Value), (int)(p.Y * Value));
				}
			}
		}

		public void EnableRotateCenter(bool bEnable)
		{
		}

		public void SetRotateCenter(int cx, int cy)
		{
		}

		public virtual void Draw(DrawTarget dt)
		{
		}

		public virtual void SVGDraw(XmlWriter SVGWriter)
		{
		}
	}
}

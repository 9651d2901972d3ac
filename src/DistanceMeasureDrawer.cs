/*
 * Measures the length of an edge of an existing shape and draws it as a labelled arc. NextPoint
 * drives a click sequence. The first click must land within one pixel of an edge of a shape in the
 * shared list, which fixes Points[0] and Points[1]. The second click sets the point the arc passes
 * through, and the third sets the label point. DrawInfoArc turns these points into a circle, a
 * start angle and a sweep. Draw renders them, with a preview between clicks via CurrentPoint, and
 * SVGDraw writes them as an SVG path and text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/**
	 * 距离测量图形类
	 * 用户选取已有图形的一条边，再选取圆弧点和标注点，之后测量出该边两端点的距离
	 */
	class DistanceMeasureDrawer:ShapeDrawer
	{
		/// <summary>
		/// Points[0] and Points[1] are the chosen edge's endpoints, Points[2] is the point the arc
		/// passes through and Points[3] is where the length label goes; unset entries stay at
		/// (0,0).
		/// </summary>
		protected Point[] Points;
		/// <summary>
		/// Click progress: 0 waits for an edge, 2 for the arc point, 3 for the label point, and 4
		/// means complete; NextPoint never sets 1.
		/// </summary>
		protected int counter;
		/// <summary>
		/// Last pointer position from CurrentPoint, used by Draw to preview the arc or label before
		/// the next click.
		/// </summary>
		protected Point currentPoint;
		/// <summary>
		/// Shapes whose edges the first click is matched against; this is null when the drawer is
		/// built from four stored points, where counter already starts at 4 so FindLine is not
		/// reached.
		/// </summary>
		protected ArrayList shapeList;
		/// <summary>
		/// rect, startAngle and sweepAngle are outputs of DrawInfoArc, with angles in degrees, and
		/// are read right after by Draw and SVGDraw.
		/// </summary>
		private Rectangle rect;
		private float startAngle;
		private float sweepAngle;
		/// <summary>
		/// Edge length in whole pixels, truncated, shown as the label.
		/// </summary>
		private int distance;
		private double errorAllow= 1;//判断数据点是否在直线上的误差
		/// <summary>
		/// Font size written into the SVG text style.
		/// </summary>
		protected int size = 8;
		/// <summary>
		/// Starts a fresh measurement with no points chosen yet.
		/// </summary>
		public DistanceMeasureDrawer(ArrayList shapeL)
		{
			counter=0;
			Points=new Point[4];
			shapeList = shapeL;
		}
		/// <summary>
		/// Rebuilds a finished measurement from its four points, in the same order SVGDraw writes
		/// them as sidepoint1, sidepoint2, arcpoint and lengthpoint.
		/// </summary>
		public DistanceMeasureDrawer(Point sidePoint1, Point sidePoint2, Point arcPoint, Point lengthPoint)
		{
			counter=4;
			Points=new Point[4];
			Points[0] = sidePoint1;
			Points[1] = sidePoint2;
			Points[2] = arcPoint;
			Points[3] = lengthPoint;
			shapeList = null;
		}

		/// <summary>
		/// 判断两点是否重合，重合返回true
		/// </summary>
		private bool IsConcided(Point p1, Point p2)
		{
			// Compares the squared distance against twice MathUtil's allowance, so no square root
			// is taken.
			return Math.Pow((p1.X - p2.X), 2)+ Math.Pow((p1.Y - p2.Y), 2) < 2 * MathUtil.GetAllowance();
		}

		/// <summary>
		/// 判断点是否在线段两端点所围的范围内，在的话则为true
		/// </summary>
		private bool BetweenLine(Point p1, Point p2, Point test)
		{   
			bool isBetween = true;
			// A positive product means both endpoints lie on the same side of test, so test is
			// outside the span; e.g. X values 0 and 10 with test 12 give (-12)(-2)=24.
			if ((p1.X - test.X) * (p2.X - test.X) > 0)
			{
				isBetween = false;
			}
			if ((p1.Y - test.Y) * (p2.Y - test.Y) > 0)
			{
				isBetween = false;
			}
			// Landing on either endpoint counts as between, even if the span checks failed.
			if(IsConcided(p1,test))
			{
				isBetween = true;
			}
			if(IsConcided(p2,test))
			{
				isBetween = true;
			}
			return isBetween;
		}

		/// <summary>
		/// 用来计算点到直线的距离
		/// </summary>
		private double Distance(Point first, Point second, Point center)
		{
			// Builds the line Ax+By+C=0 through both points; for (0,0),(10,0) and center (3,4)
			// this gives A=0, B=10, C=0 and d=40/10=4.
			double A = first.Y - second.Y;
			double B = second.X - first.X;
			double C = second.Y * first.X - second.X * first.Y;

			// When the two points coincide, A and B are both zero and 0 is returned instead of
			// dividing by zero.
			if (Math.Pow(A, 2) + Math.Pow(B, 2) > 0)
			{
				double d = (A * center.X + B * center.Y + C) / Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2));
				d = Math.Abs(d);
				return d;
			}
			return 0;
		}

		/// <summary>
		/// 在误差范围内判断点是否在线段上
		/// </summary>
		private bool Online(Point first, Point second, Point test)
		{
			// Runs the bounding-box test first, then requires a perpendicular distance of at most
			// errorAllow pixels.
			return BetweenLine(first, second, test) 
				&&Distance(first, second, test) <= errorAllow;
		}
		/// <summary>
		/// 判断三点是否不共线，能构成三角形时返回true
		/// </summary>
		public bool IsTriangle(Point p1, Point p2, Point p3)
		{
			double a = p1.X - p2.X;
			double b = p1.Y - p2.Y;

			double d = p1.X - p3.X;
			double e = p1.Y - p3.Y;

			// Compares the cross product of p1-p2 and p1-p3 exactly, with no tolerance;
			// (0,0),(1,1),(2,2) give 2 on both sides and so return false.
			return (a*e != d* b);
		}

		/// <summary>
		/// 用来判断数据点是否在直线中，在的话返回true
		/// </summary>
		protected bool FindLine(int x, int y)
		{
			// Each edge is queued as two consecutive points, so entries 2j and 2j+1 form edge j.
			Queue linePoint = new Queue();
			foreach (ShapeDrawer shapeDrawer in shapeList)
			{
				// Shapes with more than two vertices contribute every side, including the closing
				// one from the last vertex back to the first; two-vertex shapes contribute one
				// segment; shapes whose NumberOfTop is 0 or 1 contribute nothing.
				if(shapeDrawer.NumberOfTop() > 2)
				{
					Queue drawPoint = shapeDrawer.GetDrawPoint();
					Point[] linePoints = new Point[drawPoint.Count];
					Array.Copy(drawPoint.ToArray(), 0, linePoints, 0, drawPoint.Count);
					for(int i = 0; (i < linePoints.Length-1);i++)
					{
						linePoint.Enqueue(linePoints[i]);
						linePoint.Enqueue(linePoints[i+1]);
					}
					linePoint.Enqueue(linePoints[linePoints.Length-1]);
					linePoint.Enqueue(linePoints[0]);
				}
				if(shapeDrawer.NumberOfTop() == 2)
				{
					Queue oldPoint = shapeDrawer.GetDrawPoint();
					Point[] oldPoints = new Point[oldPoint.Count];
					Array.Copy(oldPoint.ToArray(), 0, oldPoints, 0, oldPoint.Count);
					linePoint.Enqueue(oldPoints[0]);
					linePoint.Enqueue(oldPoints[1]);
				}
			}
			Point[] LinePointArray = new Point[linePoint.Count];
			Array.Copy(linePoint.ToArray(), 0, LinePointArray, 0, linePoint.Count);
			// The first matching edge in list order wins, and its endpoints are stored in
			// Points[0] and Points[1].
			for (int i = LinePointArray.Length/2, j= 0; j < i; j++)
			{
				if (Online(LinePointArray[2*j], LinePointArray[2*j+1], new Point(x, y)))
				{
					Points[0] = LinePointArray[2*j];
					Points[1] = LinePointArray[2*j+1];
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the circumcenter: ax+by=c and dx+ey=f are the perpendicular bisectors through p1.
		/// Solving them puts the Y coordinate in x0 and the X coordinate in y0, hence Point(y0int,
		/// x0int). For (0,0),(2,0),(0,2) the values are a=2, c=2, e=2, f=2, b=d=0 and determinant
		/// 4, giving center (1,1). Results are truncated to int, and collinear points make the
		/// determinant zero.
		/// </summary>
		public Point getCenter(Point p1, Point p2, Point p3)
		{
			double a = p2.X - p1.X;
			double b = p2.Y - p1.Y;
			double c = Math.Pow(p2.X, 2) + Math.Pow(p2.Y, 2) - Math.Pow(p1.X, 2) - Math.Pow(p1.Y, 2);
			c /= 2;
			
			double d = p3.X - p1.X;
			double e = p3.Y - p1.Y;
			double f = Math.Pow(p3.X, 2) + Math.Pow(p3.Y, 2) - Math.Pow(p1.X, 2) - Math.Pow(p1.Y, 2);
			f /= 2;

			double x0 = (f* a - c*d) / (a* e - b* d);
			double y0 = (c* e - f* b) / (a* e - b* d);
			int y0int = (int)(y0);
			int x0int = (int)(x0);

			return new Point(y0int, x0int);
		}

		/// <summary>
		/// Fits the circle through the three points and sets rect, startAngle, sweepAngle and
		/// distance; for collinear points it sets an empty rectangle and zero angles and leaves
		/// distance unchanged.
		/// </summary>
		private void DrawInfoArc(Point p1, Point p2, Point p3)
		{
			if (IsTriangle(p1, p2, p3))
			{				
				distance = (int)(Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2)));

				Point center = getCenter(p1, p2, p3);
				// Radius is measured to Points[0], which is p1 in every call here.
				int radius = (int)Math.Sqrt(Math.Pow(Points[0].X - center.X, 2) + Math.Pow(Points[0].Y - center.Y, 2));
				Rectangle circle = new Rectangle(center.X-radius, center.Y-radius, 2*radius, 2*radius);
				
				// The angle of each point about the center is converted to degrees in [0,360).
				float start = (float)Math.Atan2(p1.Y-center.Y, p1.X - center.X);
				start = (float)(start * 180 / Math.PI);
				if(start < 0)
				{
					start = 360 + start;
				}
				float end = (float)Math.Atan2(p2.Y-center.Y, p2.X - center.X);
				end = (float)(end * 180 / Math.PI);
				if(end <0)
				{
					end = 360 + end;
				}
				float mid = (float)Math.Atan2(p3.Y- center.Y, p3.X- center.X);
				mid = (float)(mid * 180 / Math.PI);
				if( mid < 0)
				{
					mid = 360 + mid;
				}
				float a;
				float b;
				a = start;
				b = end;
				// Orders the endpoint angles so that a<=b, and swaps Points[0] and Points[1] to
				// match, so the SVG path drawn from Points[0] begins at angle a.
				if( start > end)
				{
					a = end;
					b = start;
					Point temp = new Point (Points[1].X, Points[1].Y);
					Points[1] = Points[0];
					Points[0] = temp;
				}
				// If the arc point lies between a and b, the arc runs forward by b-a; otherwise it
				// runs backward the other way round, e.g. a=30, b=120, mid=200 gives a sweep of
				// 90-360=-270.
				if (a <= mid && mid <= b)
				{
					rect = circle;
					startAngle = a;
					sweepAngle = b - a;
				}
				else
				{
					rect = circle;
					startAngle = a;
					sweepAngle = (b-a) - 360;
				}
			}
			else
			{
				rect = new Rectangle();
				startAngle = 0;
				sweepAngle = 0;
			}
		}

		/// <summary>
		/// Steps the click sequence; a first click that misses every edge leaves counter at 0 and
		/// is ignored, and clicks after completion do nothing.
		/// </summary>
		public void NextPoint(int x, int y)
		{
			//若此时为0，则此为获得第一个点，判断是否在数据点所在的直线上，如果在的话则到了第3个画数据点
			if(counter == 0)
			{
				bool Online = FindLine(x,y);
				if(Online)
				{
					counter = 2;
					return;
				}
			}
			if(counter == 2)
			{
				Points[2] = new Point(x,y);
				counter++;
				return;
			}
			if(counter == 3)
			{
				Points[3] = new Point(x,y);
				counter++;
			}
		}
		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x, y);
		}

		/// <summary>
		/// Returns the point unchanged; no snapping is applied here.
		/// </summary>
		public Point ModifyPoint(int x, int y)
		{
			return new Point(x, y);
		}

		public bool HasCompleted()
		{
			if(counter>=4)
				return true;
			return false;
		}
		/// <summary>
		/// Returns an empty measurer sharing the same shape list for the next measurement.
		/// </summary>
		public ShapeDrawer NewShapeDrawer()
		{
			return new DistanceMeasureDrawer(shapeList);
		}

		public Rectangle GetDrawArea()
		{
			// Takes the bounding box of all four points, starting from sentinels of ±10000; before
			// completion the unset (0,0) entries are included too.
			int minX = 10000;
			int minY = 10000;
			int maxX = -10000;
			int maxY = -10000;
			foreach (Point p in Points)
			{
				if (minX > p.X)
					minX = p.X;
				if (minY > p.Y)
					minY = p.Y;
				if (maxX < p.X)
					maxX = p.X;
				if (maxY < p.Y)
					maxY = p.Y;
			}
			return new Rectangle(minX, minY, maxX-minX, maxY-minY);
		}

		/// <summary>
		/// 用来获取点是否在选中的图形之中 
		/// </summary>
		public bool IsIncluded(int X, int Y)
		{
			Rectangle rect = GetDrawArea();
			// Edges are inclusive, so a point on the box border counts as inside.
			if (X < rect.X || X > rect.Right || Y < rect.Y || Y > rect.Bottom)
				return false;
			return true;
		}

		/// <summary>
		/// 用来设置图形的位置
		/// </summary>
		public void SetPos(int dx, int dy)
		{
			for (int i=0; i < 4; i++)
			{
				// Indexing the array changes each Point in place; Point is a struct, so a foreach
				// copy would not move it.
				Points[i].Offset(dx, dy);
			}
		}
		/// <summary>
		/// 用来设置图形的角度
		/// </summary>
		public void SetAngle(double angle)
		{
		}

		/// <summary>
		/// Returning 0 stops another measurer's FindLine from taking edges from this shape, so its
		/// null GetDrawPoint is never read there.
		/// </summary>
		public int NumberOfTop()
		{
			return 0;
		}

		public Queue GetDrawPoint()
		{
			return null;
		}
		public void DrawInfo(DrawTarget target)
		{
		}

		public void Scale(double Value)
		{
		}

		public void EnableRotateCenter(bool bEnable)
		{
		}

		public void SetRotateCenter(int cx, int cy)
		{
		}

		/// <summary>
		/// 测量功能的具体实现
		/// </summary>
		public void Draw(DrawTarget dt)
		{
			// Once complete, the arc passes through Points[2] and the label sits at Points[3].
			if (HasCompleted())
			{
				if(IsTriangle(Points[0], Points[1], Points[2]))
				{
					DrawInfoArc(Points[0], Points[1], Points[2]);
					dt.DrawArc(rect, startAngle, sweepAngle);
					dt.DrawString(distance.ToString(), Points[3].X, Points[3].Y);
				}
			}
			else
			{
				// While waiting for the arc point, the arc follows the cursor; while waiting for
				// the label, the arc is fixed and the label follows the cursor.
				if (counter == 2)
				{
					if (IsTriangle(Points[0], Points[1], currentPoint))
					{
						
						DrawInfoArc(Points[0], Points[1], currentPoint);
						dt.DrawArc(rect, startAngle, sweepAngle);
					}
				}
				else if (counter == 3)//判断当前的条件是否三点成圆，成圆的话则开始画arc,此时Points[2]为数据点
				{
					if (IsTriangle(Points[0], Points[1], Points[2]))
					{
						
						DrawInfoArc(Points[0], Points[1], Points[2]);
						dt.DrawArc(rect, startAngle, sweepAngle);
						dt.DrawString(distance.ToString(), currentPoint.X, currentPoint.Y);
					}
				}
			}
		}

		public void SVGDraw(XmlWriter SVGWriter)
		{
			if (HasCompleted())
			{
				// A defs block stores the four points so the measurement can be rebuilt, followed
				// by the visible path and text.
				SVGWriter.WriteStartElement("g");
				SVGWriter.WriteStartElement("defs");
				SVGWriter.WriteStartElement("shape");
				SVGWriter.WriteStartElement("type");
				SVGWriter.WriteString("distancemeasuredrawer");
				SVGWriter.WriteEndElement();	//type
				SVGWriter.WriteStartElement("sidepoint1");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[0].X.ToString());
				SVGWriter.WriteEndElement();	//x
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[0].Y.ToString());
				SVGWriter.WriteEndElement();	//y
				SVGWriter.WriteEndElement();	//sidepoint1
				SVGWriter.WriteStartElement("sidepoint2");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[1].X.ToString());
				SVGWriter.WriteEndElement();	//x
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[1].Y.ToString());
				SVGWriter.WriteEndElement();	//y
				SVGWriter.WriteEndElement();	//sidepoint2
				SVGWriter.WriteStartElement("arcpoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[2].X.ToString());
				SVGWriter.WriteEndElement();	//x
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[2].Y.ToString());
				SVGWriter.WriteEndElement();	//y
				SVGWriter.WriteEndElement();	//arcpoint
				SVGWriter.WriteStartElement("lengthpoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[3].X.ToString());
				SVGWriter.WriteEndElement();	//x
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[3].Y.ToString());
				SVGWriter.WriteEndElement();	//y
				SVGWriter.WriteEndElement();	//lengthpoint
				SVGWriter.WriteEndElement();	//shape
				SVGWriter.WriteEndElement();	//defs

				// Called before building the path to fill sweepAngle and distance and to order
				// Points[0] and Points[1] by angle.
				DrawInfoArc(Points[0], Points[1], Points[2]);
				Point center = getCenter(Points[0], Points[1], Points[2]);
				int r = (int)Math.Sqrt(Math.Pow(center.X - Points[0].X, 2) + Math.Pow(center.Y - Points[0].Y, 2));

				//Draw arc
				System.Text.StringBuilder arc = new System.Text.StringBuilder();
				arc.Append('M');
				arc.Append(Points[0].X.ToString()).Append(" ").Append(Points[0].Y.ToString()).Append(" ");
				// SVG elliptical arc with equal radii and x-axis rotation 0, followed by the
				// large-arc and sweep flags, ending at Points[1].
				arc.Append("A").Append(r.ToString()).Append(" ").Append(r.ToString()).Append(" ").Append(",");
				arc.Append("0").Append(",");
				// The large-arc flag is 1 when the arc spans 180 degrees or more, and the sweep
				// flag is 1 for a non-negative sweepAngle, so a sweep of -270 yields flags 1 and
				// 0.
				if (Math.Abs(sweepAngle) < 180)
				{
					arc.Append("0").Append(",");
				}
				else
				{
					arc.Append("1").Append(",");
				}
				if (sweepAngle < 0)
				{
					arc.Append("0").Append(" ");
				}
				else
				{
					arc.Append("1").Append(" ");
				}
				arc.Append(Points[1].X.ToString()).Append(" ").Append(Points[1].Y.ToString());
				SVGWriter.WriteStartElement("path");
				SVGWriter.WriteAttributeString("fill", "none");
				SVGWriter.WriteAttributeString("stroke", "black");
				SVGWriter.WriteAttributeString("stroke-width", "1");
				SVGWriter.WriteAttributeString("d", arc.ToString());
				SVGWriter.WriteEndElement();
				//draw length string
				SVGWriter.WriteStartElement("text");
				SVGWriter.WriteAttributeString("style", "stroke:black;font-family:tahoma;font-size:"+size.ToString());
				SVGWriter.WriteAttributeString("x", Points[3].X.ToString());
				SVGWriter.WriteAttributeString("y", Points[3].Y.ToString());
				SVGWriter.WriteString(distance.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();//g
			}
		}
	}
}

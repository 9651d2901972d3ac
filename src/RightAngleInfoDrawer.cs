using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// The RightAngleInfoDrawer is a new shape drawer.
	/// </summary>

	internal class RightAngleInfoDrawer : ShapeDrawer, Drawable
	{
		//Information for the almanac
		private ArrayList shapeList;
		private Point[] Points;
		private Point currentPoint;
		private int length;
		//The index of the right-angle almanac
		protected int counter;
		//Find the right angle
		protected Queue AnglePointQueue;

		//Constructor of the first RightAngleInfoDrawer object
		public RightAngleInfoDrawer(ArrayList currentList)
		{
			counter = 0;
			Points = new Point[4];
			shapeList = currentList;
			AnglePointQueue = new Queue();
		}

		//Constructor of the second RightAngleInfoDrawer object
		public RightAngleInfoDrawer(Point angleP, Point side1P, Point side2P, Point mouseP)
		{
			//The index has completed
			counter = 4;
			Points = new Point[4];
			shapeList = null;
			//Queue of angle-searching points
			AnglePointQueue = new Queue();
			//The coordinates of the new right-angle co-ordinates
			Points[0] = angleP;
			Points[1] = side1P;
			Points[2] = side2P;
			Points[3] = mouseP;
			//The length of the edge of the right angle
			length = (int)(Math.Sqrt(Math.Pow(Points[3].X - Points[0].X, 2) + Math.Pow(Points[3].Y - Points[0].Y, 2)) * Math.Sin((Math.PI / 4)));
		}

		//Find the angle point in the queue
		private Point InAngleList(Point anglePoint)
		{
			// (-1, -1) is the "not found" value used across this class. A real point at (-1, -1)
			// cannot be told apart from it.
			Point returnP = new Point(-1, -1);
			// There is no early exit, so when several queued points are near the click, the last
			// one wins.
			foreach (Point point in AnglePointQueue)
			{
				//Determine whether points overlap
				if (IsConcided(point, anglePoint))
					returnP = point;
			}
			return returnP;
		}

		//Determine whether the point overlap
		private bool IsConcided(Point p1, Point p2)
		{
			// This compares squared distance with GetAllowance() * 2 = 8, so points match only
			// when less than about 2.83 px apart, not 8 px.
			return (Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2) < MathUtil.GetAllowance() * 2);
		}
		#region Calculating the Intersection of Lines
		//Determine whether the point is on the line found
		private Point IsIntersectPoint(int x, int y)
		{
			Point returnP = new Point(-1, -1);
			//To obtain the queue's line of intersection points
			Queue intersectQueue = LineIntersectPoint();
			// The queue is copied to an array because a non-generic Queue cannot be indexed.
			Point[] intersectP = new Point[intersectQueue.Count];
			Array.Copy(intersectQueue.ToArray(), 0, intersectP, 0, intersectQueue.Count);
			for (int i = 0; i < intersectQueue.Count; i++)
			{
				//Determine whether the intersection points are points, T
				if (IsConcided(new Point(x, y), intersectP[i]))
				{
					returnP = intersectP[i];
					return returnP;
				}
			}
			return returnP;
		}

		//Determine whether the test point is the segment p1 and p2 in between
		private bool BetweenLine(Point p1, Point p2, Point test)
		{
			// Each product is <= 0 when test lies between the two ends on that axis, ends
			// included.
			bool returnB = true;
			//The x coordinate is not between the two points
			if ((p1.X - test.X) * (p2.X - test.X) > 0)
				returnB = false;
			//The y coordinate is not between the two points
			if ((p1.Y - test.Y) * (p2.Y - test.Y) > 0)
				returnB = false;

			//With line P1 overlap
			if (IsConcided(p1, test))
				returnB = true;
			//With line P2 overlap
			if (IsConcided(p2, test))
				returnB = true;

			// Ends within the coincidence tolerance still count, so rounding at a shared vertex
			// does not drop an intersection.
			return returnB;
		}

		//Test the point point: judge the line between them if the intersection
		//P1, P2 represents one line
		//P3, P4 point represents a line
		private Point IntersectPoint(Point p1, Point p2, Point p3, Point p4)
		{
			//The coefficient of the line
			double A0 = p2.Y - p1.Y, B0 = p1.X - p2.X, C0 = (p2.X) * p1.Y - p2.Y * p1.X;
			//The coefficient of the line
			double A1 = p4.Y - p3.Y, B1 = p3.X - p4.X, C1 = (p4.X) * p3.Y - p4.Y * p3.X;

			//Multiple intersection coordinates
			double times = A0 * B1 - A1 * B0;
			//Parallel to the line
			if (times == 0)
				return new Point(-1, -1);

			//Intersect the point coordinates
			double px = (C1 * B0 - C0 * B1) / times;
			// This is Cramer's rule on A*x + B*y + C = 0. Example: a segment (0,0)-(10,10) against
			// a segment (0,10)-(10,0) gives (5,5).
			double py = (C0 * A1 - C1 * A0) / times;
			// The result is rounded to whole pixels before the range test, so touching endpoints
			// still pass through BetweenLine's tolerance.
			int x = (int)Math.Round(px);
			int y = (int)Math.Round(py);
			//Intersection point
			Point finalP = new Point(x, y);

			//If the intersection of the line segment
			if (BetweenLine(p1, p2, finalP) && BetweenLine(p3, p4, finalP))
				return finalP;
			//The endpoint of the line segment does not intersect the extension line
			return new Point(-1, -1);
		}

		//Find the line of intersection points
		//General idea: the first will pick all the figures (as with Polyline) in the draw point into queue pointarray, and then the point of even out together to form a pair;
		//Any of the pointarray for the first and third?Double point, intersectionPoint method calculates the intersection;
		//The endPoint.X=-1, endPoint.Y=-1 does not intersect;
		//As intersection point endpoint.X!=-1, enqueue intersectarray	
		//Only the Polyline, but have been mixed with a line figures also need to deal with it
		private Queue LineIntersectPoint()
		{
			//The queue of all points in the list of a polyline object, The queue of all line objects
			Queue drawQ = new Queue();

			//Traverse all of the current list of shapes 
			foreach (ShapeDrawer item in shapeList)
			{
				//Find the polyline object
				if (item.NumberOfTop() > 2)
				{
					//The current polyline objects all points
					Queue tempQ = item.GetDrawPoint();
					Point[] tempP = new Point[tempQ.Count];
					Array.Copy(tempQ.ToArray(), 0, tempP, 0, tempQ.Count);
					//Pick out all pairs of points, such as (P0, P1), (P1, P2), (P2, P3)
					for (int i = 0; i < tempP.Length - 1; i++)
					{
						// Segments are stored as consecutive point pairs. Segment k is at indices
						// 2k and 2k+1, which is how the loop at 196 reads them back.
						drawQ.Enqueue(tempP[i]);
						drawQ.Enqueue(tempP[i + 1]);
					}
					//Complete the line  （Pn-1  P0）
					drawQ.Enqueue(tempP[tempP.Length - 1]);
					// This closing edge is added for every shape with more than two points, so an
					// open polyline is treated as closed.
					drawQ.Enqueue(tempP[0]);
				}

				//Alone composed of a line
				if (item.NumberOfTop() == 2)
				{
					Queue tempQ = item.GetDrawPoint();
					Point[] tempP = new Point[tempQ.Count];
					Array.Copy(tempQ.ToArray(), 0, tempP, 0, tempQ.Count);
					drawQ.Enqueue(tempP[0]);
					drawQ.Enqueue(tempP[1]);
				}
			}

			//Queue to all of the points of the point array
			Point[] tempArray = new Point[drawQ.Count];
			Array.Copy(drawQ.ToArray(), 0, tempArray, 0, drawQ.Count);
			// a is the number of segments. With fewer than two segments no pair exists and the
			// result is empty.
			int a = tempArray.Length / 2;
			Queue returnQ = new Queue();

			//To find the intersection point queue
			for (int i = 0; i < a - 1; i++)
			{
				// Every unordered pair is tested once. The cost is O(a²), and edges that meet at a
				// shared vertex add that vertex as an intersection.
				for (int j = i + 1; j < a; j++)
				{
					int i2 = 2 * i;
					int i3 = 2 * i + 1;
					int j2 = 2 * j;
					int j3 = 2 * j + 1;
					//The intersection of a segment calculated, if not the point of intersection (-1, -1)
					Point intersectP = IntersectPoint(tempArray[i2], tempArray[i3], tempArray[j2], tempArray[j3]);
					// One intersection is queued per crossing pair, so points found by several
					// pairs appear more than once.
					if (!intersectP.Equals(new Point(-1, -1)))
					{
						returnQ.Enqueue(intersectP);
					}
				}
			}
			return returnQ;
		}
		#endregion
		#region 求过某点的竖线或直线与图像的交点
		//该点是否在P1,P2所构成的直线上
		private bool IsOnLine(Point p1, Point p2, Point testP)
		{
			//直线的系数
			double A0 = p2.Y - p1.Y, B0 = p1.X - p2.X, C0 = p2.X * p1.Y - p2.Y * p1.X;

			// Checking the bounding box first limits the match to the segment itself, not the
			// whole infinite line.
			bool returnB = BetweenLine(p1, p2, testP);
			//若该直线是横率比例小于1，则按y坐标寻求直线上的x坐标为求出的x坐标
			if (Math.Abs(A0) > Math.Abs(B0))
			{
				// For steep lines x is solved from y, and for shallow lines y is solved from x.
				// Dividing by the larger coefficient keeps the one-pixel test stable.
				double testX = (-C0 - B0 * testP.Y) / A0;
				if (Math.Abs(testX - testP.X) >= 1)
				{
					// A point more than 1 px off the line is rejected.
					returnB = false; ;
				}
				return returnB;
			}
			//若直线的竖率小一，则按x坐标求y坐标
			if (Math.Abs(B0) > 0)
			{
				double testY = (-C0 - A0 * testP.X) / B0;
				if (Math.Abs(testY - testP.Y) >= 1)
				{
					returnB = false; ;
				}
				return returnB; ;
			}
			//两点重合，不构成直线
			returnB = false;

			return returnB;
		}
		//在angleList队列里面查找所有匹配的点的起始点，该list中的点将成为直角边上得点
		private void SearchAnglePoint(Point p)
		{
			// A line or edge passing through p adds its end points that are not p itself. These
			// become the candidates for the two sides.
			Queue drawQ = new Queue();
			//遍历所有的点，找到匹配的点队，其也包含Line
			foreach (ShapeDrawer item in shapeList)
			{
				//找到Line对象
				if (item.NumberOfTop() == 2)
				{
					Queue tempQ = item.GetDrawPoint();
					Point[] tempP = new Point[2];
					Array.Copy(tempQ.ToArray(), 0, tempP, 0, 2);
					//判断点q是否在该线段上
					if (IsOnLine(tempP[0], tempP[1], p))
					{
						//不能和已有的交点相同
						if (!IsConcided(p, tempP[0]))
							drawQ.Enqueue(tempP[0]);
						//不能和已有的交点相同
						if (!IsConcided(p, tempP[1]))
							drawQ.Enqueue(tempP[1]);
					}
				}
				//找到polyline对象
				else if (item.NumberOfTop() > 2)
				{
					Queue tempQ = item.GetDrawPoint();
					Point[] tempP = new Point[tempQ.Count + 1];
					Array.Copy(tempQ.ToArray(), 0, tempP, 0, tempQ.Count);
					// The first point is appended as the last one, so the loop also checks the
					// closing edge.
					tempP[tempQ.Count] = tempP[0];
					for (int i = 0; i < tempQ.Count; i++)
					{
						if (IsOnLine(tempP[i], tempP[i + 1], p))
						{
							if (!IsConcided(p, tempP[i]))
								drawQ.Enqueue(tempP[i]);
							if (!IsConcided(p, tempP[i + 1]))
								drawQ.Enqueue(tempP[i + 1]);
						}
					}
				}
			}
			AnglePointQueue.Clear();
			// The queue is replaced, not appended to, so candidates from an earlier pick never
			// carry over.
			AnglePointQueue = drawQ;
		}
		#endregion
		/// <summary>
		/// This returns no points until three picks exist. The second and third points scale each
		/// side to lengthP; the third point, newP3, is the far corner of the parallelogram they
		/// form.
		/// </summary>
		private Queue GetDrawAnglePoint(int lengthP)
		{
			Queue returnQ = new Queue();
			//若直角已经完全要素，则根据S45°=S直角*sin45°的原理，按照边长的几分之几相应缩短A-S1和A-S2
			//到达适当的长度
			if (counter >= 3)
			{
				//A-S1线段的向量的r
				double tempXr = Points[1].X - Points[0].X;
				double tempYr = Points[1].Y - Points[0].Y;
				//向量A-S1的绝对值
				double long1 = Math.Sqrt(Math.Pow(tempXr, 2.0) + Math.Pow(tempYr, 2.0));

				// Truncating to int can shorten each leg by up to 1 px. If a side point equals the
				// angle point, long1 is 0 and the division is invalid.
				Point newP1 = new Point(Points[0].X + (int)(tempXr * lengthP / long1), Points[0].Y + (int)(tempYr * lengthP / long1));

				//A-S2线段的向量的r
				double tempXr2 = Points[2].X - Points[0].X;
				double tempYr2 = Points[2].Y - Points[0].Y;
				//向量A-S2的绝对值
				double long2 = Math.Sqrt(Math.Pow(tempXr2, 2.0) + Math.Pow(tempYr2, 2.0));

				Point newP2 = new Point(Points[0].X + (int)(tempXr2 * lengthP / long2), Points[0].Y + (int)(tempYr2 * lengthP / long2));

				//由向量构成一直角三角形，求出直角三角形的直角坐标
				Point newP3 = new Point(newP1.X + newP2.X - Points[0].X, newP1.Y + newP2.Y - Points[0].Y);
				//添加到返回列队
				returnQ.Enqueue(newP1);
				returnQ.Enqueue(newP2);
				returnQ.Enqueue(newP3);
			}
			return returnQ;
		}
		//Determine whether the right angle
		private bool IsRightAngle(double angle)
		{
			// Atan2 differences may fall near 270 instead of 90 depending on direction, so both
			// are accepted within ±1°.
			return Math.Abs(angle - 90) <= 1 || Math.Abs(angle - 270) <= 1;
		}

		//Next point in the process of drawing
		public void NextPoint(int x, int y)
		{
			// The clicks go in a fixed order. Pick 0 is an intersection, picks 1 and 2 are
			// candidate side points, and pick 3 is the size. A pick that is not valid leaves
			// counter unchanged.
			if (counter == 0)
			{
				//To determine the first click on whether the effective point
				Point outP = IsIntersectPoint(x, y);
				if (!outP.Equals(new Point(-1, -1)))
				{
					Points[0] = outP;
					counter++;
					//The angle of the next placement of a good reference point
					SearchAnglePoint(outP);
				}
			}
			else if (counter < 3)
			{
				// Nothing stops the second side pick from being the same point as the first.
				Point tempPoint = InAngleList(new Point(x, y));
				if (!tempPoint.Equals(new Point(-1, -1)))
				{
					Points[counter] = tempPoint;
					counter++;
				}
			}
			else if (counter == 3)
			{
				//To be calculated the length of the initial edges
				Points[3] = new Point(x, y);
				length = (int)(Math.Sqrt(Math.Pow(Points[3].X - Points[0].X, 2) + Math.Pow(Points[3].Y - Points[0].Y, 2)) * Math.Sin((Math.PI / 4)));
				counter++;
			}
		}
		public void CurrentPoint(int x, int y)
		{
			//Saving current Shape point
			currentPoint = new Point(x, y);
		}
		public Point ModifyPoint(int x, int y)
		{
			return new Point(x, y);
		}

		//Determine whether the complete state of the shape
		public bool HasCompleted()
		{
			if (counter >= 4)
				return true;
			return false;
		}
		//Produce a duplicate of the shape in the current state thereof;
		public ShapeDrawer NewShapeDrawer()
		{
			// This gives a fresh drawer in the picking state that shares this shape list, not a
			// copy of the points.
			return new RightAngleInfoDrawer(shapeList);
		}
		//
		//Obtain access to the specified shape the drawing of the smallest area of
		//This area, should contain all of the areas drawn;
		//
		public Rectangle GetDrawArea()
		{
			if (HasCompleted())
			{
				//From the lower left corner of the smallest rectangle point
				int nx = 10000, ny = 10000;
				//From the top right point of the smallest rectangle
				int dx = -10000, dy = -10000;

				//Obtain the current shape of the draw point
				Queue tempQ = GetDrawAnglePoint(length);
				foreach (Point tempP in tempQ)
				{
					if (nx > tempP.X) nx = tempP.X;
					if (ny > tempP.Y) ny = tempP.Y;
					if (dx < tempP.X) dx = tempP.X;
					if (dy < tempP.Y) dy = tempP.Y;
				}
				//Returns a new rectangle
				return new Rectangle(nx, ny, dx - nx, dy - ny);
			}
			return new Rectangle(0, 0, 0, 0);
		}

		//Determine whether the current shape of the graph should be included x, y point
		//This will be used to determine whether you want to draw in the current shape when the mouse moves.
		public bool IsIncluded(int X, int Y)
		{
			Rectangle tempR = GetDrawArea();
			// The comparisons are strict, so points on the rectangle's edge are not included.
			return (X > tempR.X) && (X < tempR.Right) && (Y > tempR.Y) && (Y < tempR.Bottom);
		}

		//
		//Move the central position of the shape;
		//In the absence of rotation datum point, for the truncated diagram figure to the right dx dy;
		//However, the presence of a rotation point, for your needs to revolve around tomb around, but does not change its shape; 
		//
		public void SetPos(int dx, int dy)
		{
		}

		//
		//Rotated by a certain shape of its reference point (the default was its center of gravity),
		//Or the center point around a rotation, are cut;The angle value of the radius angle;
		//
		public void SetAngle(double angle)
		{

		}
		//
		//Gets its area of graph is composed of a few or vertices
		//
		public int NumberOfTop()
		{
			return 0;
		}

		//
		//To obtain a specifications shape an array of the points
		//
		public Queue GetDrawPoint()
		{
			return null;
		}

		//
		//To obtain information about the shape, in easily understood language-level cue
		//
		public void DrawInfo(DrawTarget target)
		{

		}

		//
		//Save this graphic scaling
		//
		public void Scale(double Value)
		{
		}

		//
		//Enable the appointed center of rotation;
		//
		public void EnableRotateCenter(bool bEnable)
		{

		}
		//
		//Set the center of rotation tomb said graphical
		//User defined said graph spin center
		//
		public void SetRotateCenter(int cx, int cy)
		{

		}
		#region Drawing
		//Redraw
		public void Draw(DrawTarget dt)
		{
			// The mark is drawn only when the legs really meet at about 90°. On non-square corners
			// nothing is drawn.
			if (HasCompleted())		//Draw fully traverse complete state
			{
				int tempLong = length;
				Queue pointQ = GetDrawAnglePoint(tempLong);
				//If can find three points
				if (pointQ.Count == 3)
				{
					Point[] returnP = new Point[3];
					Array.Copy(pointQ.ToArray(), 0, returnP, 0, 3);
					//Calculation of the angle between two points
					double p2tox = Math.Atan2(returnP[0].Y - returnP[2].Y, returnP[0].X - returnP[2].X);
					double p2toy = Math.Atan2(returnP[1].Y - returnP[2].Y, returnP[1].X - returnP[2].X);
					double angle = Math.Abs(p2tox - p2toy) * 180 / Math.PI;
					//Determine whether it is a right angle
					if (IsRightAngle(angle))
					{
						dt.DrawLine(returnP[2], returnP[0]);
						dt.DrawLine(returnP[2], returnP[1]);
					}
				}
			}
			else //Picking operator's point
			{
				//Pick 1
				if (counter == 1)
				{
					// This shows the side candidates from SearchAnglePoint so the user can see
					// where to click.
					Point[] angleArray = new Point[AnglePointQueue.Count];
					Array.Copy(AnglePointQueue.ToArray(), 0, angleArray, 0, AnglePointQueue.Count);
					//Draw all candidate side points
					for (int i = 0; i < AnglePointQueue.Count; i++)
					{
						dt.DrawPoint(angleArray[i].X, angleArray[i].Y);
					}
				}
				else if (counter == 2)
				{
					//Pick 2
					Point[] returnP = new Point[AnglePointQueue.Count];
					Array.Copy(AnglePointQueue.ToArray(), 0, returnP, 0, AnglePointQueue.Count);
					for (int i = 0; i < AnglePointQueue.Count; i++)
					{
						if (IsConcided(returnP[i], Points[1]))		//Does not display the first point selected
						{
							continue;
						}
						dt.DrawPoint(returnP[i].X, returnP[i].Y);
					}
					dt.DrawCirclePoint(Points[1].X, Points[1].Y);
				}
				else if (counter == 3)
				{
					// This previews the mark from the current mouse position, using the same sin
					// 45° sizing as the final length.
					int long2 = (int)(Math.Sqrt(Math.Pow(currentPoint.X - Points[0].X, 2) + Math.Pow(currentPoint.Y - Points[0].Y, 2)) * Math.Sin((Math.PI / 4)));
					Queue tempQ2 = GetDrawAnglePoint(long2);
					if (tempQ2.Count == 3)
					{
						Point[] returnP = new Point[3];
						Array.Copy(tempQ2.ToArray(), 0, returnP, 0, 3);
						//Calculation of the angle between two points
						double p2tox = Math.Atan2(returnP[0].Y - returnP[2].Y, returnP[0].X - returnP[2].X);
						double p2toy = Math.Atan2(returnP[1].Y - returnP[2].Y, returnP[1].X - returnP[2].X);
						double angle = Math.Abs(p2tox - p2toy) * 180 / Math.PI;
						//Determine whether it is a right angle
						if (IsRightAngle(angle))
						{
							dt.DrawLine(returnP[2], returnP[0]);
							dt.DrawLine(returnP[2], returnP[1]);
						}
					}
				}
			}
		}
		#endregion
		#region Save SVG files
		public void SVGDraw(XmlWriter SVGWriter)
		{
			if (HasCompleted()) //Draw fully traverse complete state
			{
				// length is recomputed from Points[3] here, so what gets saved does not depend on
				// any earlier value of length.
				length = (int)(Math.Sqrt(Math.Pow(Points[3].X - Points[0].X, 2) + Math.Pow(Points[3].Y - Points[0].Y, 2)) * Math.Sin((Math.PI / 4)));
				Queue pointQ = GetDrawAnglePoint(length);
				//If you can find three points
				if (pointQ.Count == 3)
				{
					Point[] returnP = new Point[3];
					Array.Copy(pointQ.ToArray(), 0, returnP, 0, 3);
					//Calculation of the angle between two points
					double p2tox = Math.Atan2(returnP[0].Y - returnP[2].Y, returnP[0].X - returnP[2].X);
					double p2toy = Math.Atan2(returnP[1].Y - returnP[2].Y, returnP[1].X - returnP[2].X);
					// The angle is rounded to 0.1° and takes the same ±1° as Draw, so a mark that
					// is visible on screen is saved.
					double angle = Math.Round(Math.Abs(p2tox - p2toy) * 180 / Math.PI, 1);
					//Determine whether it is a right angle
					if (IsRightAngle(angle))
					{
						//Start Graph
						SVGWriter.WriteStartElement("g");
						// The four picked points go into defs so the shape can be rebuilt. Only
						// the two lines written after it render.
						SVGWriter.WriteStartElement("defs");
						SVGWriter.WriteStartElement("shape");
						SVGWriter.WriteStartElement("type");
						SVGWriter.WriteString("rightangleinfodrawer");
						SVGWriter.WriteEndElement();
						//Save angle point
						SVGWriter.WriteStartElement("anglepoint");
						SVGWriter.WriteStartElement("x");
						SVGWriter.WriteString(Points[0].X.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("y");
						SVGWriter.WriteString(Points[0].Y.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();
						//Save side point 1
						SVGWriter.WriteStartElement("sidepoint1");
						SVGWriter.WriteStartElement("x");
						SVGWriter.WriteString(Points[1].X.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("y");
						SVGWriter.WriteString(Points[1].Y.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();
						//Save side point 2
						SVGWriter.WriteStartElement("sidepoint2");
						SVGWriter.WriteStartElement("x");
						SVGWriter.WriteString(Points[2].X.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("y");
						SVGWriter.WriteString(Points[2].Y.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();
						//Save mouse point
						SVGWriter.WriteStartElement("mousepoint");
						SVGWriter.WriteStartElement("x");
						SVGWriter.WriteString(Points[3].X.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("y");
						SVGWriter.WriteString(Points[3].Y.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();

						//Maintain the line
						//Right Angle
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill", "none");
						SVGWriter.WriteAttributeString("stroke", "black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", returnP[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", returnP[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", returnP[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", returnP[0].Y.ToString());
						SVGWriter.WriteEndElement();
						//Right Angle
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill", "none");
						SVGWriter.WriteAttributeString("stroke", "black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", returnP[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", returnP[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", returnP[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", returnP[1].Y.ToString());
						SVGWriter.WriteEndElement();

						//End Graph
						SVGWriter.WriteEndElement();
					}
				}
			}
		}
		#endregion
	}
}

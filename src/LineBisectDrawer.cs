/*
 * Draws a segment that starts on a crossing of edges of the shapes in shapeList and, while it is
 * dragged, is steered midway between the edges meeting there. The first NextPoint is accepted only
 * near a crossing found by LineIntersectPoint, which tests pairs of segment and polygon edges with
 * IntersectPoint. SearchAnglePoint then stores in AnglePointQueue the far endpoints of the edges
 * through that point. While counter is 1, ModifyPoint sends the cursor to CalPoint, which keeps
 * its distance but turns it to the bisecting direction, and the second NextPoint completes the
 * shape. GetDrawPoint rotates both stored points by angle; drawing, bounds and SVG output use its
 * result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// LineBisectDrawer 的摘要说明。
	/// </summary>
	class LineBisectDrawer:ShapeDrawer,Drawable
	{
		/// <summary>
		/// Shared list of existing shapes: it is searched for crossings and edges, and
		/// NewShapeDrawer hands the same list to the next drawer.
		/// </summary>
		ArrayList shapeList;
		Point currentPoint;
		Point [] Points;
		/// <summary>
		/// Number of accepted clicks: 0 before the start point, 1 while aiming, 2 once complete.
		/// </summary>
		int counter;
		double angle;
		/// <summary>
		/// Endpoints of the edges passing through Points[0], minus any that coincide with it; each
		/// defines an arm direction for CalPoint.
		/// </summary>
		Queue	AnglePointQueue;
		public LineBisectDrawer(ArrayList currentList)
		{
			this.shapeList = currentList;
			counter = 0;
			Points = new Point[2];
			AnglePointQueue = new Queue();
		}

		private bool IsConcided(Point p1,Point p2)
		{
			 // Compares the squared distance with twice MathUtil.GetAllowance(), so the allowance
			 // works on a squared-pixel scale rather than as a plain pixel distance.
			 return(Math.Pow(p1.X-p2.X,2) + Math.Pow(p1.Y-p2.Y,2)
				 < 2*MathUtil.GetAllowance());
		}

		//如果当前点位于各交点中的某一点上就返回该点,否则返回(-1,-1)
		private Point IsIntersectPoint(int x,int y)
		{
			Queue q = LineIntersectPoint();
			Point[] q2 = new Point[q.Count];
			 Array.Copy(q.ToArray(),0,q2,0,q.Count);

			// (-1,-1) marks no match; when several crossings are close, the first one within
			// tolerance wins.
			Point reStr = new Point(-1,-1);

			for(int i=0;i<q.Count;i++)
			{
				if(IsConcided(new Point(x,y),q2[i]))
				{
					reStr = q2[i];
					return reStr;
				}
			}
			return reStr;
		}

		/// <summary>
		/// 判断一个点是否在一线段上，如果在返回true,不在返回false
		/// </summary>
		/// <param name="p1">线段的一个端点</param>
		/// <param name="p2">线段的另外一个端点</param>
		/// <param name="test">需要判断的点</param>
		/// <returns></returns>
		private bool BetweenLine(Point p1,Point p2,Point test)
		{
			// Only a bounding-box test: a positive product of differences means both endpoints lie
			// on the same side of the test coordinate. Example: (0,0)–(10,0) with test (5,3) gives
			// a Y product of 9, so false. Lying within tolerance of either endpoint overrides that
			// result.
			bool Between = true;
			if((p1.X - test.X)*(p2.X-test.X) > 0)
				Between = false;
			if((p1.Y - test.Y)*(p2.Y-test.Y) > 0)
				Between = false;
			if(IsConcided(p1,test))
				Between = true;
			if(IsConcided(p2,test))
				Between = true;
			return Between;
		}

		/// <summary>
		///  判断两直线是否相交,如果两直线没有相交，则返回(-1,-1)
		/// </summary>
		/// <param name="p1">第一条直线上的点序列中的第一个点</param>
		/// <param name="p2">第一条直线上的点序列中的第二个点</param>
		/// <param name="p3">第二条直线上的点序列中的第一个点</param>
		/// <param name="p4">第二条直线上的点序列中的第二个点</param>

		/// <returns>Point 如果两直线相交则返回交点,否则返回(-1,-1)</returns>
		private  Point IntersectPoint(Point p1,Point p2,Point p3,Point p4)
		{
			// Each line is written as a·x + b·y = P with a = testY and b = testX, and the crossing
			// is solved by Cramer's rule; D is zero for parallel or collinear lines.
			double testX1,testX2,testY1,testY2;
			testX1 = p2.X - p1.X;
			testY1 = p1.Y - p2.Y;
			double testP1 = p2.X * p1.Y - p2.Y * p1.X;
			testX2 = p4.X - p3.X;
			testY2 = p3.Y - p4.Y;
			double testP2 = p4.X * p3.Y - p4.Y * p3.X;
			double D = testX1 * testY2 - testX2 * testY1;
			if( D==0 )
			{
				return new Point(-1,-1);
			}
			// Example: (100,100)–(200,200) and (200,100)–(100,200) give P1 0, P2 -30000 and D
			// -20000, so x = y = 150.
			double x = (testP2 * testX1 - testP1 * testX2 ) / D;
			double y = (testP1 * testY2 - testP2 * testY1 ) / D;
			int x1,y1;
			x1 = (int)Math.Round(x);
			y1 = (int)Math.Round(y);
			Point p5 = new Point(x1,y1);

			// The crossing of the infinite lines is rounded to whole pixels and kept only if it
			// falls inside both segments' bounding boxes.
			if(BetweenLine(p1,p2,p5) && BetweenLine(p3,p4,p5))
				return p5;
			return new Point(-1,-1);
		}

		/// <summary>
		/// 得到图形中线段的交点并加以有序存放
		/// </summary>
		/// <returns>点的队列表式</returns>
		private Queue LineIntersectPoint()
		{
			Queue pointqueue = new Queue();
			// Flattens all edges into consecutive point pairs: entries 2k and 2k+1 are the ends of
			// edge k. Shapes reporting fewer than two tops add nothing.
			foreach(ShapeDrawer csd in shapeList)
			{
				//如果当前形状的顶点数不为2，说明当前形状是一个多边形
				if(csd.NumberOfTop() > 2)
				{
					Queue q = csd.GetDrawPoint();
					Point[] q2 = new Point[q.Count];
					Array.Copy(q.ToArray(),0,q2,0,q.Count);

					for(int i=0;i<q2.Length-1;i++)
					{
						pointqueue.Enqueue(q2[i]);
						pointqueue.Enqueue(q2[i+1]);
					}
					pointqueue.Enqueue(q2[q2.Length-1]);
					pointqueue.Enqueue(q2[0]);
					
				}

				//如果当前形状的顶点数为2，说明当前形状是一个线段
				if(csd.NumberOfTop() == 2)
				{
					Queue q = csd.GetDrawPoint();
					Point[] q2 = new Point[q.Count];
					Array.Copy(q.ToArray(),0,q2,0,q.Count);
					pointqueue.Enqueue(q2[0]);
					pointqueue.Enqueue(q2[1]);
				}
			}

			Point[] tempPoint = new Point[pointqueue.Count];
			Array.Copy(pointqueue.ToArray(),0,tempPoint,0,pointqueue.Count);
			
			int middleValue = tempPoint.Length/2;
			Queue tempResult = new Queue();

			IntersectPoint(new Point(100,100),new Point(200,200),new Point(200,100),new Point(100,200));

			// Every unordered pair of edges is tested once, including adjacent edges of one
			// polygon, so polygon vertices also count as crossings, possibly more than once. A
			// triangle alone gives 3 edges, 3 pairs and its 3 vertices.
			for(int i=0;i<middleValue-1;i++)
			{
				for(int j=i+1;j<middleValue;j++)
				{
					int index1,index2,index3,index4;
					index1 = 2*i;
					index2 = 2*i+1;
					index3 = 2*j;
					index4 = 2*j+1;
					Point testRe = IntersectPoint(tempPoint[index1],tempPoint[index2],
						tempPoint[index3],tempPoint[index4]);
					if(!testRe.Equals(new Point(-1,-1)))
					{
						tempResult.Enqueue(testRe);
					}
				}
			}		
				return tempResult;
		}

		//根据当前点的位置计算出鼠标应该移动的位置，即使鼠标在当前图形中开个新角度
		private Point CalPoint(int x,int y)
		{
			Queue q = AnglePointQueue;
			Point[] q2 = new Point[q.Count];
			Array.Copy(q.ToArray(),0,q2,0,q.Count);
			double[] test = new double[q.Count];
			// Arm angles are measured around the start point in degrees and mapped into [0, 360).
			// At least one arm is needed, since test[0] is read below without a check.
			for(int i=0;i<q.Count;i++)
			{
				test[i] = Math.Atan2(q2[i].Y-Points[0].Y,q2[i].X-Points[0].X);
				test[i] = test[i]*(180/Math.PI);
				if(test[i]<0)
					test[i] = 360+test[i];
			}

			double currentA = Math.Atan2(y-Points[0].Y,x-Points[0].X);
			currentA = currentA * (180/Math.PI);
			if(currentA < 0)
				currentA = currentA+360;
			// "below" starts as the minimum arm angle and "above" as the maximum. The next loop
			// narrows them to the nearest arm below and above the cursor angle.
			double below = test[0];
			double above = test[0];
			for(int i=0;i<q.Count;i++)
			{
				if(test[i] < below)
					below = test[i];
				if(test[i] > above)
					above = test[i];
			}
			double largestArm = above;
			double smallestArm = below;

			// If no arm lies above the cursor angle, above keeps the largest arm, which is below
			// currentA; likewise for below. The check after the average detects this.
			for(int i=0;i<q.Count;i++)
			{
				if(above > test[i] && test[i] >currentA)
					above = test[i];
				if(below < test[i] && test[i] < currentA)
					below = test[i];
			}
			// Example: arms at 90° and 180° with the cursor at 120° give 135°, then radians;
			// values past π are expressed as negative angles, which cos and sin treat the same.
			double finalAngle = (below+above)/2;
			finalAngle = finalAngle / (180/Math.PI);
			if(finalAngle > Math.PI)
				finalAngle = finalAngle - Math.PI*2;

			// When no arm lies on one side of the cursor, the pair of arms enclosing it crosses
			// 0°. The largest arm is taken 360° down and averaged with the smallest, e.g. 350°
			// and 20° become -10° and 20°, which gives 5°; 150° and 10° give -100°.
			if(below > currentA || above < currentA)
			{
				largestArm = largestArm-360;
				finalAngle = (smallestArm+largestArm)/2;
				finalAngle = finalAngle / (180/Math.PI);
			}

			// Only the direction is snapped: the result keeps the cursor's distance from the start
			// point, and the int casts truncate toward zero.
			double r = Math.Sqrt(Math.Pow(x-Points[0].X,2)+
				Math.Pow(y-Points[0].Y,2));

			int tempx = (int)(r*Math.Cos(finalAngle));
			int tempy = (int)(r*Math.Sin(finalAngle));
			return new Point(Points[0].X+tempx,Points[0].Y+tempy);
		}

		/// <summary>
		/// 判断测试点是否在给定的两个点的连线上 p1和p2是两个端点,testP为需要判断的点
		/// </summary>
		/// <param name="p1">线段第一个端点</param>
		/// <param name="p2">线段的另外一个端点</param>
		/// <param name="testP">需要判断的点</param>
		/// <returns></returns>
		private bool IsOnLine(Point p1,Point p2,Point testP)
		{
			//线段的直线方程
			double A = p2.Y - p1.Y;
			// A·x + B·y + C = 0 is the line through p1 and p2; substituting either endpoint gives
			// zero.
			double B = p1.X - p2.X;
			double C = p2.X * p1.Y - p2.Y * p1.X;

			//testA和testB用来判断该线段是水平的还是垂直的
			double testA = Math.Abs(A);
			double testB = Math.Abs(B);
			bool IsBetween = BetweenLine(p1,p2,testP);

			//如果testA>testB说明该线段是垂直的,如果y不制在最终的直线方程上就返回false
			if(testA>testB)
			{
				// Steep line: x is solved from y and compared with test.X. A tolerance of 1 pixel
				// is used.
				double unknownX = (-C-B*testP.Y)/A;
				//1表示容错,精度
				if(Math.Abs(unknownX-testP.X) >= 1)
					IsBetween = false;
			}
			else
			{
				// B can be zero here only if A is too, meaning both endpoints coincide, and such
				// an edge never counts as containing the point.
				if(Math.Abs(B)>0)
				{
					// Shallow line: y is solved from x. Example: (0,0)–(10,5) gives A 5, B -10, C
					// 0, so x 4 yields y 2.
					double unknownY = (-C-A*testP.X)/B;
					if(Math.Abs(unknownY-testP.Y) >= 1)
						IsBetween = false;
				}
				else
					IsBetween = false;
			}

			return IsBetween;
		}

		//传入的p是当前点,在图形队列中搜索角度小于此角度的线段或图形
		private void SearchAnglePoint(Point p)
		{
			// An edge through p adds each endpoint not coinciding with p. At a polygon vertex the
			// two adjacent edges each add their other end; a point inside an edge gets both ends,
			// i.e. two opposite arms.
			Queue pointqueue = new Queue();
			foreach(ShapeDrawer csd in shapeList)
			{
				//如果当前形状的顶点数为2，说明当前形状是一个线段
				if(csd.NumberOfTop() == 2)
				{
					Queue q = csd.GetDrawPoint();
					Point[] q2 = new Point[2];
					Array.Copy(q.ToArray(),0,q2,0,2);

					if(IsOnLine(q2[0],q2[1],p))
					{
						if(!IsConcided(p,q2[0]))
							pointqueue.Enqueue(q2[0]);
						if(!IsConcided(p,q2[1]))
							pointqueue.Enqueue(q2[1]);
					}
				}

				//如果当前形状的顶点数大于2，说明当前形状是一个图形
				else if(csd.NumberOfTop() > 2)
				{
					Queue q = csd.GetDrawPoint();
					// The extra slot repeats the first vertex so the loop also covers the closing
					// edge.
					Point[] q2 = new Point[q.Count+1];
					Array.Copy(q.ToArray(),0,q2,0,q.Count);
					q2[q.Count] = q2[0];

					for(int i=0;i<q.Count;i++)
					{
						if(IsOnLine(q2[i],q2[i+1],p))
						{
							if(!IsConcided(p,q2[i]))
								pointqueue.Enqueue(q2[i]);
							if(!IsConcided(p,q2[i+1]))
								pointqueue.Enqueue(q2[i+1]);
						}
					}
				}
			}
			// The queue is replaced, not merged, so the arms belong to the latest start point.
			AnglePointQueue.Clear();
			AnglePointQueue = pointqueue;
		}

		//进入下一个点的状态
		public void NextPoint(int x,int y)
		{
			//如果第一个点还未申请
			if(counter == 0)
			{
				// A click away from every crossing is ignored and counter stays 0; otherwise the
				// start snaps to the exact crossing rather than the click position.
				Point p = IsIntersectPoint(x,y);
				//如果当前鼠标点击的位置不在一个交点上则返回
				if(p.Equals(new Point(-1,-1)))
					return;
				else
				{
				Points[0] = p;
				counter ++;
				this.SearchAnglePoint(p);
				return;
				}
			}
			else if(counter == 1)
			{
				// The second point is stored as passed; snapping happens only through ModifyPoint.
				// Further clicks leave the shape unchanged.
				Points[1] = new Point(x,y);
				counter ++;
				return;
			}
		}

		//移动鼠标，让当前点为和鼠标相对应
		public void CurrentPoint(int x,int y)
		{
			this.currentPoint = new Point(x,y);
		}

		//算出调整前的点。算出应该和鼠标相对应的点
		public Point ModifyPoint(int x,int y)
		{
			if(counter == 1)
				return this.CalPoint(x,y);
			else
				return new Point(x,y);
		}

		public bool HasCompleted()
		{
			if(this.counter >= 2)
				return true;
			return false;
		}

		/// <summary>
		/// 返回一个新的ShapeDrawer类似于多态性
		/// </summary>
		/// <returns></returns>
		public ShapeDrawer NewShapeDrawer()
		{
			return new LineBisectDrawer(shapeList);
		}

		//取图形最终画出来的区域的左上和由下两点坐标
		public Rectangle GetDrawArea()
		{
			// Bounds of the rotated segment, not of the stored points; the 10000 and -10000 start
			// values are replaced by the two points. Example: (5,5)–(15,5) gives
			// Rectangle(4,4,11,1).
			Queue q = GetDrawPoint();
			Point[] q2 = new Point[2];
			Array.Copy(q.ToArray(),0,q2,0,2);
			int left,top,right,bottom;
			left = top = 10000;
			bottom = right = -10000;
			for(int i=0;i<2;i++)
			{
				if(left > q2[i].X)
					left = q2[i].X;
				if(top > q2[i].Y)
					top = q2[i].Y;
				if(right < q2[i].X)
					right = q2[i].X;
				if(bottom < q2[i].Y)
					bottom = q2[i].Y;
			}
			return new Rectangle(left-1,top-1,right-left+1,bottom-top+1);
		}

		/// <summary>
		/// 判断一个点是否在当前图形上，如果在返回true,否则返回false
		/// </summary>
		/// <param name="X">需要判断的点的X坐标</param>
		/// <param name="Y">需要判断的点的Y坐标</param>
		/// <returns>返回true|false</returns>
		public bool IsIncluded(int X,int Y)
		{
			Rectangle testRect = GetDrawArea();
			// The border counts, so a horizontal or vertical line can be hit.
			return (X>=testRect.X && X<=testRect.Right && Y>=testRect.Y && Y<=testRect.Bottom);
		}

		//需要调整各个点的位置
		public void SetPos(int dx,int dy)
		{
			Points[0].Offset(dx,dy);
			Points[1].Offset(dx,dy);
		}

		//设定旋转角度
		public void SetAngle(double angle)
		{
			this.angle = angle;
		}

		public void EnableRotateCenter(bool bEnable){}
		public void SetRotateCenter(int cx,int cy){}

		//画出点的信息
		public void DrawInfo(DrawTarget target)
		{
			// Shows the start-to-cursor distance at the middle of that span, rounded to
			// MathUtil.DigitAllowed() digits; Draw draws the line itself.
			if(counter == 1)
			{
				Point p1 = this.Points[0];
				Point p2 = this.currentPoint;	
				double dis = Math.Sqrt(Math.Pow(p1.X-p2.X,2)+Math.Pow(p1.Y-p2.Y,2));
				dis = Math.Round(dis,MathUtil.DigitAllowed());
				target.DrawString(dis.ToString(),(p1.X+p2.X)/2,(p1.Y+p2.Y)/2);
			}
		}

		/// <summary>
		/// 表示对图形进行缩放,传入的参数代表缩放比例
		/// </summary>
		/// <param name="Value">缩放比例</param>
		public void Scale(double Value)
		{
			// Scales about the origin (0,0), not about the segment, truncating toward zero: (15,7)
			// at 0.5 becomes (7,3).
			Point temp2 = new Point(0,0);
			for(int i=0;i<2;i++)
			{
				temp2 = Points[i];
				Points[i] = new Point((int)(temp2.X*Value),(int)(temp2.Y*Value));
			}
		}

		/// <summary>
		/// 表示返回图形的顶点数
		/// </summary>
		/// <returns>返回顶点数</returns>
		public int NumberOfTop()
		{
			return 2;
		}

		/// <summary>
		/// 计算真正用来画图的点并以队列的形式返回所有这些点
		/// </summary>
		/// <returns></returns>
		//计算真正用来画线的顶点坐标队列
		public Queue GetDrawPoint()
		{
			//用来保存计算出来的点
			Queue drawPointQueue;
			Point[] drawPoints = new Point[2];
			//先算出旋转中心点坐标
			double cx = (this.Points[0].X + this.Points[1].X)/2;
			double cy = (this.Points[0].Y + this.Points[1].Y)/2;
			//对每一个顶点进行旋转
			for(int i=0;i<2;i++)
			{
				//对顶点间相对位置平移
				double tx = this.Points[i].X - cx;
				double ty = this.Points[i].Y - cy;
				//求出旋转变换后的坐标
				double nx = tx * Math.Cos(angle)-ty*Math.Sin(angle);
				double ny = tx * Math.Sin(angle)+ty*Math.Cos(angle);
				//重新平移，计算出最后的坐标
				drawPoints[i].X = (int)(nx + cx);
				drawPoints[i].Y = (int)(ny + cy);
			}
			//返回队列形式的drawPoints
			drawPointQueue = new Queue(drawPoints);
			return drawPointQueue;
		}

		//画图形
		public void Draw(DrawTarget dt)
		{
			//当两个顶点都指定之后
			if(this.HasCompleted())
			{
				Queue q = GetDrawPoint();
				Point[] q2 = new Point[2];
				Array.Copy(q.ToArray(),0,q2,0,2);
				dt.DrawLine(q2[0].X,q2[0].Y,q2[1].X,q2[1].Y);
				return;
			}
			
			//已指定一个顶点时
			if(counter==1)
			{
				Queue q = AnglePointQueue;
				Point[] q2 = new Point[q.Count];
				Array.Copy(q.ToArray(),0,q2,0,q.Count);
				for(int i=0;i<q2.Length;i++)
					dt.DrawPoint(q2[i].X,q2[i].Y);
				dt.DrawPoint(Points[0].X,Points[0].Y);
				dt.DrawLine(Points[0].X,Points[0].Y,currentPoint.X,currentPoint.Y);
			}
		}

		public void SVGDraw(XmlWriter SVGWriter)
		{
			//取得该shape的点，写出该shape的属性
			Queue	queue = this.GetDrawPoint();
			Point[]	point = new Point[2];
			Array.Copy(queue.ToArray(),0,point,0,2);
				//正式开始写各结点了,首先是<g></g>
			SVGWriter.WriteStartElement("g");
				//开始写<defs></defs>
			SVGWriter.WriteStartElement("defs");
					//开始对shape结点的写入
			SVGWriter.WriteStartElement("shape");
							   //先是shape的属性<type></type>
			SVGWriter.WriteStartElement("type");
			// Describes the segment as a two-point polygon; the points written are already
			// rotated, and the angle element is 0.
			SVGWriter.WriteString("polygon");
			SVGWriter.WriteEndElement();
							   //然后是<pointNumber></pointNumber>
			SVGWriter.WriteStartElement("pointNumber");
			SVGWriter.WriteString("2");
			SVGWriter.WriteEndElement();

			SVGWriter.WriteStartElement("points");
			StringBuilder sb = new StringBuilder();
			foreach (Point p in point)
			{
				sb.Append(p.X).Append(',').Append(p.Y);
				sb.Append(' ');
			}
		
			SVGWriter.WriteString(sb.ToString());
			SVGWriter.WriteEndElement();

				//描述最后的<angle></angle>属性	
			SVGWriter.WriteStartElement("angle");
			SVGWriter.WriteString("0");
			SVGWriter.WriteEndElement();
			// These close shape and defs; g stays open until after the line element.
			SVGWriter.WriteEndElement();
					SVGWriter.WriteEndElement();
					//到这里就把<defs></defs>结束了

				//开始写端点结点<line></line>
				SVGWriter.WriteStartElement("line");
			SVGWriter.WriteAttributeString("fill","none");
			SVGWriter.WriteAttributeString("stroke","black");
			SVGWriter.WriteAttributeString("stroke-width","1");
			SVGWriter.WriteAttributeString("x1",point[0].X.ToString());
			SVGWriter.WriteAttributeString("y1",point[0].Y.ToString());
			SVGWriter.WriteAttributeString("x2",point[1].X.ToString());
			SVGWriter.WriteAttributeString("y2",point[1].Y.ToString());
				//结束该端点结构
					SVGWriter.WriteEndElement();
				//结束<g></g>结构
			SVGWriter.WriteEndElement();
		}

	}
}

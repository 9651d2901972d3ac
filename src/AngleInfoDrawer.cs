/*
 * Marks an angle at a point where segments of existing shapes meet, drawing an arc around that
 * vertex and, when NumberOfTops is 3, a label with the angle in degrees. The first click is
 * accepted only if it lands on a crossing found by pairing every edge of the shapes in shapeList.
 * The segments through that vertex then supply the endpoints whose directions can bound the angle.
 * LeftRightAngle picks the two directions on either side of a given point and stores startAngle,
 * endAngle, AngleValue and length, which Draw and SVGDraw read afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using System.Text;

namespace Draw2
{
	class AngleInfoDrawer : ShapeDrawer , Drawable
	{
		/// <summary>
		/// Font size passed to DrawString and to the SVG font-size style.
		/// </summary>
		protected int size=8;
		/// <summary>
		/// Only the reference is stored, so shapes added to the list later can still serve as
		/// vertices and sides.
		/// </summary>
		protected ArrayList shapeList;		//缓存已有的图元
		/// <summary>
		/// Index 0 is the vertex, 1 the click that chose the side and radius, and 2 the anchor for
		/// the label text.
		/// </summary>
		protected Point[] Points;			//记录3个重要的点,分别是角点,两个轴点
		/// <summary>
		/// Number of accepted clicks before HasCompleted reports true.
		/// </summary>
		protected int NumberOfTops;			//初始化时给出,4个点还是3个点，3个点时输出角度
		protected Point currentPoint;
		/// <summary>
		/// Both angles are in degrees from 0 to 360, measured around the vertex with Atan2 on
		/// screen coordinates.
		/// </summary>
		protected float startAngle;		//绘制两个弧线的夹角起始角度
		protected float endAngle;		//				 				结束角度
		/// <summary>
		/// Equals the distance from the vertex to the choosing point, and is never less than 2.
		/// </summary>
		protected int length;			//弧线的半径
		protected float AngleValue;		//用于显示的角度的大小
		protected int counter;			//绘制过程中的步数计数
		/// <summary>
		/// Endpoints of every segment passing through the vertex, except endpoints lying on the
		/// vertex itself; LeftRightAngle needs at least two of them.
		/// </summary>
		protected Queue AnglePointQueue;		//一个类似向量的队列，当任意给出圆心的时候，用它存储要进行角度约束的点
		//Queue向量的访问方式与Vector不同，为了方便起见，所有的访问都转换成数组
		public AngleInfoDrawer(ArrayList currentList ,int tops)
		{
			counter=0;
			NumberOfTops=tops;
			Points=new Point[3];
			shapeList= currentList;					//利用当前的effectlist初始化
			AnglePointQueue = new Queue();			//角度吸附点
		}

		//判断给出的两坐标是否非常近
		private bool IsConcided(Point p1,Point p2)
		{
			// Squared distance is compared with twice the allowance, so no square root is needed;
			// for example, (0,0) and (1,1) give 2.
			return (Math.Pow((p1.X-p2.X),2)+Math.Pow((p1.Y-p2.Y),2))<2*MathUtil.GetAllowance();
		}
		//判断目前点是否在任意两个图元的交点上,如果存在输出该点，不存在输出用（-1，-1）表示
		private Point IsIntersectPoint(int x,int y)
		{
			//计算所有的交点，然后逐个匹配，判别是否已找到
			Point p=new Point(-1,-1);
			// Crossings are recomputed on every call, and the same point can appear several times
			// when shapes share corners; the first match within tolerance is returned.
			Queue intersectP= LineIntersectPoint();
			Point[] allPoint=new Point[intersectP.Count];
			Array.Copy(intersectP.ToArray(),0,allPoint,0,intersectP.Count);
			for(int i=0;i<intersectP.Count;i++)
			{
				if(this.IsConcided(new Point(x,y),allPoint[i]))
				{
					p=allPoint[i];
					return p;
				}
			}
			return p;
		}
		//判断点是否在线段之间
		private bool BetweenLine(Point p1,Point p2,Point test)
		{
			//如果test在p1p2之间的话，(test.x-p1.x) 和 (test.x-p2.x) 应恒为异号,y 亦然
			bool Isbetween=true;
			// A positive product means both endpoints lie on the same side of test on that axis.
			// When both endpoints share a coordinate, test must match it exactly.
			if(((p1.X-test.X)*(p2.X-test.X))>0)
			{
				Isbetween=false;
			}
			if(((p1.Y-test.Y)*(p2.Y-test.Y))>0)
			{
				Isbetween=false;
			}
			// A point close to either endpoint counts as between even if the box test failed.
			if(this.IsConcided(p1,test))
			{
				Isbetween=true;
			}
			if(this.IsConcided(p2,test))
			{
				Isbetween=true;
			}
			return Isbetween;
		}
		//计算两线段的交点，如果不存在交点，输出 Point(-1,-1)
		private Point IntersectPoint(Point p1,Point p2,Point p3,Point p4)	// p1p2 和 p3p4 线段的交点
		{
			// Each segment becomes a*x + b*y + c = 0, with a=y2-y1, b=x1-x2 and c=x2*y1-y2*x1,
			// which both endpoints satisfy.
			double a1=p2.Y-p1.Y;
			double b1=p1.X-p2.X;
			double c1=p2.X*p1.Y-p2.Y*p1.X;
			double a2=p4.Y-p3.Y;
			double b2=p3.X-p4.X;
			double c2=p4.X*p3.Y-p4.Y*p3.X;
			// A zero determinant means the lines are parallel or identical, and both cases report
			// no crossing.
			double result=a1*b2-a2*b1;
			if(result==0)
			{
				return new Point(-1,-1);
			}
			// Cramer's rule. For (0,0)-(10,10) and (0,10)-(10,0), a1=10, b1=-10, c1=0, a2=-10,
			// b2=-10 and c2=100, so the determinant is -200, x=-1000/-200=5 and y=5.
			double xResult=(c2*b1-c1*b2)/result;
			double yResult=(c1*a2-c2*a1)/result;
			int x=(int) Math.Round(xResult);
			int y=(int) Math.Round(yResult);
			Point p=new Point(x,y);
			//这些交点是线段之间的交点，如果不是，则不算数
			if(this.BetweenLine(p1,p2,p)&&this.BetweenLine(p3,p4,p))
			{
				return p;
			}
			return new Point(-1,-1);
		}
		//获得多个线段的交点
		private Queue LineIntersectPoint()
		{
			Queue intersectPoint= new Queue();
			//以上循环得到所有的线段的端点并存储起来，接下来计算任意两不相邻同个顶点线段的交点
			//两个线段之间的交点有时候为负值，没有意义,相邻线段之间的交点没有意义
			
			//先对图元分类讨论，得到所有的端点
			Queue list;
			Point[] points;           //附加一个点
			// Flattens the shapes into consecutive endpoint pairs, one pair per segment. A shape
			// with more than two tops gives every edge, including the one from its last point back
			// to its first. A two-top shape gives one segment, and shapes reporting fewer tops are
			// skipped.
			foreach(ShapeDrawer basic in shapeList)
			{
				if(basic.NumberOfTop()>2)
				{
					list=basic.GetDrawPoint();
					points=new Point[list.Count];
					Array.Copy(list.ToArray(),0,points,0,list.Count);
					//多边形
					for(int i=0;i<points.Length-1;i++)
					{
						intersectPoint.Enqueue(points[i]);
						intersectPoint.Enqueue(points[i+1]);
					}
					intersectPoint.Enqueue(points[points.Length-1]);
					intersectPoint.Enqueue(points[0]);
				}
				else if(basic.NumberOfTop()==2) //如果是个线段的话
				{
					list=basic.GetDrawPoint();
					points=new Point[list.Count];
					Array.Copy(list.ToArray(),0,points,0,list.Count);
					intersectPoint.Enqueue(points[0]);
					intersectPoint.Enqueue(points[1]);
				}
			}
			//求交点个数本意上可以从所有点中去掉重复得到，但为方便起见，采用求线段交点的办法
			Point[] allPoint= new Point[intersectPoint.Count];
			Array.Copy(intersectPoint.ToArray(),0,allPoint,0,intersectPoint.Count);
			// pIndex counts segments; segment i occupies allPoint[2i] and allPoint[2i+1].
			int pIndex=allPoint.Length/2;
			//all points 中有 N个点，根据下面的循环可以得到 n（n-1）/2 个交点
			Queue points1= new Queue();
			// Each unordered pair of segments is tested once. Adjacent polygon edges meet at their
			// shared corner, so corners count as crossings; a triangle gives 3 edges, 3 pairs and
			// its 3 corners.
			for(int i=0;i<pIndex-1;i++)
			{
				for(int j=i+1;j<pIndex;j++)
				{
					int p1P=2*i;
					int p2P=2*i+1;
					int p3P=2*j;
					int p4P=2*j+1;
					Point interPoint=IntersectPoint(allPoint[p1P],allPoint[p2P],allPoint[p3P],allPoint[p4P]);
					if(!interPoint.Equals(new Point(-1,-1)))
					{
						points1.Enqueue(interPoint);//相交之后的点存储在该点集中
					}
				}
			}
			return points1;
		}
		//判断是否为圆心可以对齐到线上
		protected bool LeftRightAngle(int x,int y)
		{
			//转换成一个循环队列，不知道为什么现在用数组总也取不出来
			Queue p1=AnglePointQueue;
			Point[] ap1= new Point[p1.Count];
			Array.Copy(p1.ToArray(),0,ap1,0,p1.Count);
			double[] apAngle= new double[p1.Count];
			//思路是这样的，首先将各个待约束的点的角度存储起来，然后除去目前鼠标处的坐标所对应的角度,用于存储角度的是一个数组，因为要排序
			if(p1.Count>=2)
			{
				//自动排序
				for(int i=0;i<p1.Count;i++)
				{
					// Directions are measured from the vertex Points[0] and shifted from Atan2's
					// -180..180 range into 0..360, so -90 becomes 270.
					apAngle[i]=Math.Atan2((ap1[i].Y-Points[0].Y),(ap1[i].X-Points[0].X));
					apAngle[i]=apAngle[i]*(180/Math.PI);
					if(apAngle[i]<0)
					{
						apAngle[i]+=360;
					}
				}
				// The test point gets the same conversion so it can be compared with the bounding
				// directions.
				double TestPA=Math.Atan2((y-Points[0].Y),(x-Points[0].X));
				TestPA=TestPA*(180/Math.PI);
				if(TestPA<0)
				{
					TestPA+=360;
				}
				double MaxA=apAngle[0];
				double MinA=apAngle[0];
				//寻找最大最小值
				for(int i=0;i<p1.Count;i++)
				{
					if(apAngle[i]<MinA)
					{
						MinA=apAngle[i];
					}
					if(apAngle[i]>MaxA)
					{
						MaxA=apAngle[i];
					}
				}
				// BMaxA and BMinA keep the overall extremes. MaxA is then narrowed to the smallest
				// direction above TestPA and MinA to the largest below it; with no direction
				// above, MaxA stays at the overall maximum.
				double BMaxA=MaxA;
				double BMinA=MinA;
				//寻找临近angle的夹角
				for(int i=0;i<p1.Count;i++)
				{
					if(MaxA>apAngle[i] && apAngle[i]>TestPA)
					{
						MaxA=apAngle[i];
					}
					if(MinA<apAngle[i] && apAngle[i]<TestPA)
					{
						MinA=apAngle[i];
					}
				}
				// MinA above TestPA means the test point lies before every direction.
				if(MinA<=TestPA)
				{
					if(MaxA<=TestPA)
					{
						// The test point lies past every direction, so the arc wraps through 0.
						// With directions 0 and 90 and a test point at 225, start is 0, end is 90
						// and the value is 360-90+0=270.
						this.startAngle=(float)BMinA;
						this.endAngle=(float)BMaxA;
						this.AngleValue=360-this.endAngle+this.startAngle;
					}
					else
					{
						// The test point lies between two directions. With directions 0 and 90 and
						// a test point at 45, start is 90, end is 0 and the value is 90; Draw then
						// sweeps backward from startAngle by AngleValue.
						this.startAngle=(float)MaxA;
						this.endAngle=(float)MinA;
						this.AngleValue=this.startAngle-this.endAngle;
					}
				}
				else
				{
					// Same wrap-around arc as when the test point lies past every direction.
					this.startAngle=(float)BMinA;
					this.endAngle=(float)BMaxA;
					this.AngleValue=360-this.endAngle+this.startAngle;
				}
				//计算出来的结果最好取圆心角所对应的最大弧度的那个弧
				length=(int)Math.Sqrt(Math.Pow((x-this.Points[0].X),2)+Math.Pow((y-this.Points[0].Y),2));
				if(length<2)
				{
					length=2;
				}
				return true;
			}
			// With fewer than two directions, the angle fields keep their previous values and Draw
			// skips the arc.
			return false;
		}
		//判断是否testP在线段p1p2上面
		private bool IsOnLine(Point p1, Point p2,Point testP)
		{
			//如果testP在p1，p2之间就可以了
			double A =p2.Y-p1.Y;
			double B= p1.X-p2.X;
			double C=p2.X*p1.Y-p2.Y*p1.X;
			bool OnLine;
			// The bounding-box result still needs the point to lie less than one pixel from the
			// line, measured along x or y.
			OnLine=BetweenLine(p1,p2,testP);
			//如果abs(b)小于abs(a)的话，则可以用 x=(-c-by)/a,否则用y=(-c-ax)/b
			if(Math.Abs(A)>Math.Abs(B))
			{
				// Solving for the coordinate with the larger coefficient avoids dividing by a
				// small one. For (0,0)-(10,5), A=5, B=-10 and C=0.
				double nPx=(-C-B*testP.Y)/A;
				if(Math.Abs(nPx-testP.X)>=1)
				{
					OnLine=false;
				}
			}
			else if(Math.Abs(B)>0)
			{
				// This gives y=x/2 for that example, so (4,2) lies on the line.
				double nPy=(-C-A*testP.X)/B;
				if(Math.Abs(nPy-testP.Y)>=1)
				{
					OnLine=false;
				}
			}
			else
			{
				// Both coefficients are zero only when the two endpoints are equal, which never
				// counts.
				OnLine=false;
			}
			return OnLine;
		}
		//寻找图件上满足角度约束的点
		private void SearchAnglePoint(Point p)
		{
			//首先生成需要判断吸附和角度约束的点
			Queue q= new Queue();
			Queue list;
			Point[] points;           //附加一个点
			// For each segment through p, the endpoints not at p are queued. A corner contributes
			// the far ends of its two edges; a crossing mid-segment contributes both ends of each
			// segment.
			foreach(ShapeDrawer basic in shapeList)
			{
				if(basic.NumberOfTop()==2) //如果是个线段的话
				{
					list=basic.GetDrawPoint();
					points=new Point[2];
					// Only the first two drawn points of a line shape are used.
					Array.Copy(list.ToArray(),0,points,0,2);
					if(this.IsOnLine(points[0],points[1],p))
					{
						if(!IsConcided(p,points[0]))
						{
							q.Enqueue(points[0]);
						}
						if(!IsConcided(p,points[1]))
						{
							q.Enqueue(points[1]);
						}
					}
				}
				else if(basic.NumberOfTop()>2)	//三角形 四角形 点集
				{
					list=basic.GetDrawPoint();
					points=new Point[list.Count+1];
					Array.Copy(list.ToArray(),0,points,0,list.Count);
					// Repeating the first point lets the loop test the closing edge without
					// wrapping the index.
					points[list.Count]=points[0];
					//多边形
					for(int i=0;i<list.Count;i++)
					{
						if(this.IsOnLine(points[i],points[i+1],p))
						{
							if(!IsConcided(p,points[i]))
							{
								q.Enqueue(points[i]);
							}
							if(!IsConcided(p,points[i+1]))
							{
								q.Enqueue(points[i+1]);
							}
						}
					}
				}
			}		//找到以上图元上所有满足角度吸附条件的线 
			// The new queue replaces the old one, so each accepted vertex starts with fresh
			// directions.
			AnglePointQueue.Clear();
			AnglePointQueue=q;
		}
		public void NextPoint(int x,int y)
		{
			// A first click away from every crossing is ignored; otherwise the snapped crossing
			// becomes the vertex.
			if(counter==0)
			{
				Point p=IsIntersectPoint(x,y);
				if(!p.Equals(new Point(-1,-1)))
				{
					Points[0]=p;
					counter++;
					SearchAnglePoint(p);		//寻找对应的满足角度要求的点
				}
			}
			else if(counter==1)
			{
				// The second click fixes the side and radius. Points[2] also takes this point, so
				// the label anchor and draw area have a value even if no third click follows.
				Points[1]=new Point(x,y);
				LeftRightAngle(Points[1].X,Points[1].Y);
				Points[2]=new Point(x,y);
				counter++;
			}
			else if(counter<NumberOfTops)
			{
				// Further clicks, up to NumberOfTops, only move the label anchor.
				Points[2]=new Point(x,y);
				counter ++;
			}
		}
		public void CurrentPoint(int x,int y)
		{
			currentPoint=new Point(x,y);
		}
		public Point ModifyPoint(int x,int y)
		{
			return new Point(x,y);
		}
		public bool HasCompleted()
		{
			if(counter>=NumberOfTops)
			{
				return true;
			}
			return false;
		}
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new AngleInfoDrawer(this.shapeList,this.NumberOfTops);
		}
		/// <summary>
		/// Bounding box of the arc's full-circle square and the label anchor; the ±10000 values
		/// only seed the min and max search.
		/// </summary>
		public Rectangle GetDrawArea() 
		{
			ArrayList list = new ArrayList();
			list.Add(new Point(Points[0].X-length,Points[0].Y-length));
			list.Add(new Point(Points[0].X+length,Points[0].Y+length));
			list.Add(Points[2]);
			int left=10000,top=10000,right=-10000,bottom=-10000;
			foreach(Point p in list)
			{
				if(left>p.X)
				{
					left = p.X;
				}
				if(top>p.Y)
				{
					top = p.Y;
				}
				if(right<p.X)
				{
					right = p.X;
				}
				if(bottom<p.Y)
				{
					bottom = p.Y;
				}
			}
			return new Rectangle(left,top,(right-left),(bottom-top));
		}
		public bool IsIncluded(int X,int Y)
		{
			Rectangle r = GetDrawArea();
			if(X>=r.Left && X<=r.Right && Y>=r.Top && Y<=r.Bottom)
			{
				return true;
			}
			return false;
		}
		public void SetPos(int dx,int dy)
		{
			//不设置它的位置
		}
		public void SetAngle(double angle)
		{
			//对于不能旋转的图元，不属于要管的，直接返回
			return ;
		}
		/// <summary>
		/// Returning 0 keeps this mark out of the segment scans in these drawers, which read
		/// GetDrawPoint only from shapes with two or more tops.
		/// </summary>
		public int NumberOfTop()
		{
			//用于图元分类用，本身无意义，给零
			return 0;
		}
		//获得本身的绘图点，用于图元分类信息得到
		public Queue GetDrawPoint()
		{
			//没有实际的绘图点，是用于规定角度的点，故返回null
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
		public void SetRotateCenter(int cx,int cy)
		{
		}
		public virtual void Draw(DrawTarget dt)
		{
			// Once complete, the stored angles and radius are drawn without recomputation, so
			// later pointer moves leave the mark unchanged.
			if(this.HasCompleted())
			{
				Rectangle Re=new Rectangle(Points[0].X-length,Points[0].Y-length,2*length,2*length);
				dt.DrawArc(Re,startAngle,-AngleValue);
				if(this.NumberOfTops==3)
				{
					double angle=Math.Round(AngleValue,1);
					dt.DrawString(""+angle.ToString(),Points[2].X,Points[2].Y,size);
				}
			}
			else if(counter==1)
			{
				// After the first click, the arc is recomputed from the pointer on every redraw as
				// a live preview.
				dt.DrawPoint(Points[0].X,Points[0].Y);
				bool thisLine=LeftRightAngle(currentPoint.X,currentPoint.Y);
				if(thisLine)
				{
					Rectangle Re=new Rectangle(Points[0].X-length,Points[0].Y-length,2*length,2*length);
					dt.DrawArc(Re,startAngle,-AngleValue);
					if(this.NumberOfTops==3)
					{
						double angle=Math.Round(AngleValue,1);
						dt.DrawString(""+angle.ToString(),currentPoint.X,currentPoint.Y,size);
					}
				}
			}
			else if(counter==2)
			{
				// After two clicks, the arc is recomputed from the fixed second click, while the
				// label follows the pointer until the next click places it.
				bool thisLine=LeftRightAngle(Points[1].X,Points[1].Y);
				if(thisLine)
				{
					Rectangle Re=new Rectangle(Points[0].X-length,Points[0].Y-length,2*length,2*length);
					dt.DrawArc(Re,startAngle,-AngleValue);
					double angle=Math.Round(AngleValue,1);
					dt.DrawString(""+angle.ToString(),currentPoint.X,currentPoint.Y,size);
				}
			}
		}
		//绘制成SVG格式的
		public virtual void SVGDraw(XmlWriter SVGWriter)
		{
			// Angles above 180 are shifted by -360 before conversion to radians; cos and sin give
			// the same point either way.
			double a;
			if(this.startAngle > 180)
			{
				a=(this.startAngle - 360) * Math.PI / 180 ;
			}
			else
			{
				a=this.startAngle * Math.PI / 180 ;
			}
			double b;
			if(this.endAngle>180)
			{
				b=(this.endAngle-360)*Math.PI/180;
			}
			else
			{
				b=this.endAngle*Math.PI/180;
			}
			// Arc endpoints lie on the circle of radius length around the vertex and are truncated
			// to ints.
			Point pStart=new Point((int)(Points[0].X + length*Math.Cos(a)),(int) (Points[0].Y + length*Math.Sin(a)));
			Point pEnd=new Point((int)(Points[0].X + length*Math.Cos(b)),(int)(Points[0].Y + length*Math.Sin(b)));
			//绘制线段
			StringBuilder pathDesc=new StringBuilder();
			pathDesc.Append('M');
			pathDesc.Append(pStart.X.ToString()).Append(" ").Append(pStart.Y.ToString()).Append(" ");
			// The path reads M sx sy A r r ,0,large,0 ex ey. The large-arc flag is 1 for angles of
			// 180 or more, and sweep flag 0 runs toward decreasing angles, as Draw's negative
			// sweep does. Start 90, end 0 and radius 10 at (0,0) give M0 10 A10 10 ,0,0,0 10 0.
			pathDesc.Append("A").Append(length.ToString()).Append(" ").Append(length.ToString()).Append(" ").Append(",");
			pathDesc.Append("0").Append(",");
			if(AngleValue>=180)
			{
				pathDesc.Append("1").Append(",");
			}
			else
			{
				pathDesc.Append("0").Append(",");
			}
			pathDesc.Append("0").Append(" ");
			pathDesc.Append(pEnd.X.ToString()).Append(" ").Append(pEnd.Y.ToString());
			//开始绘图
			SVGWriter.WriteStartElement("path");
			SVGWriter.WriteAttributeString("fill","none");
			SVGWriter.WriteAttributeString("stroke","black");
			SVGWriter.WriteAttributeString("stroke-width","1");
			SVGWriter.WriteAttributeString("d",pathDesc.ToString());
			SVGWriter.WriteEndElement();      //绘制弧度结束
			// Text is written only for three-click marks, rounded to one decimal and placed at
			// Points[2].
			if(this.NumberOfTops==3)
			{
				double angle=Math.Round(AngleValue,1);
				SVGWriter.WriteStartElement("text");                                                                      //一个文本串
				SVGWriter.WriteAttributeString("style","stroke:black;font-family:tahoma;font-size:"+size.ToString());     //开始绘图
				SVGWriter.WriteAttributeString("x",this.Points[2].X.ToString());
				SVGWriter.WriteAttributeString("y",this.Points[2].Y.ToString());
				SVGWriter.WriteString(angle.ToString());
				SVGWriter.WriteEndElement();
			}
		}
	}
}

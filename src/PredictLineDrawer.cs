/*
 * Marks the points that split an existing segment into DivideNumber equal parts. One accepted
 * click completes it: NextPoint asks FindLine for the first segment of any shape in shapeList that
 * lies within errorAllow of the click, and FindLine copies that segment's endpoints into Points.
 * Draw and SVGDraw both take the interior division points from GetDividePoint and render each one
 * as a small black dot.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// User predict to draw line
	/// 用户预测功能
	/// </summary>
	class PredictLineDrawer : ShapeDrawer ,Drawable		//except return NULL
	{
		/// <summary>
		/// Values of 1 or less produce no division points.
		/// </summary>
		protected int DivideNumber;		//分成多少段，挨着靠近点的线段不要绘制
		protected Point[] Points;		//线段的两端点
		protected int counter;				//绘制的进度
		protected Point currentPoint;		//当前点
		//用于判断鼠标当前位置是否在线上, 到线段的距离允许这么多
		private double errorAllow=1;
		/// <summary>
		/// Stored by reference; it is null when the drawer is built from known endpoints.
		/// </summary>
		protected ArrayList shapeList;		//这个指针指向DrawEffect中的EffectList
		public PredictLineDrawer(ArrayList shapeL,int divideNumber)
		{
			counter=0;
			Points=new Point[2];
			shapeList=shapeL;
			DivideNumber=divideNumber;
		}
		public PredictLineDrawer(Point p1,Point p2,int divideNumber)
		{
			// Starting at 1 marks the drawer complete, so NextPoint ignores clicks and shapeList
			// is never searched.
			counter=1;
			Points=new Point[2];
			Points[0]=p1;
			Points[1]=p2;
			DivideNumber=divideNumber;
			shapeList=null;
		}
		//判断这两个点是不是非常近
		private bool IsConcided(Point p1,Point p2)
		{
			return (Math.Pow((p1.X-p2.X),2)+Math.Pow((p1.Y-p2.Y),2))<2*MathUtil.GetAllowance();
		}
		//判断点是否在线段之间
		private bool BetweenLine(Point p1,Point p2,Point test)
		{
			//如果test在p1p2之间的话，(test.x-p1.x) 和 (test.x-p2.x) 应恒为异号,y 亦然
			bool Isbetween=true;
			if(((p1.X-test.X)*(p2.X-test.X))>0)
			{
				Isbetween=false;
			}
			if(((p1.Y-test.Y)*(p2.Y-test.Y))>0)
			{
				Isbetween=false;
			}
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
		//计算点到直线的距离
		private double Distance(Point first,Point second,Point center)
		{
			//A=y1-y2,B=x2-x1,C=y2*x1-y1*x2
			double A=first.Y-second.Y;
			// Distance from center to the infinite line, normalised by the length of (A,B). For
			// the line (0,0)-(10,0), A=0, B=10 and C=0, so (5,3) is 30/10=3 away.
			double B=second.X-first.X;
			double C=second.Y*first.X-first.Y*second.X;
			if(Math.Pow(A,2)+Math.Pow(B,2)>0)
			{
				double temp=(A*center.X+B*center.Y+C)/Math.Sqrt(Math.Pow(A,2)+Math.Pow(B,2));
				if(temp<0)
				{
					temp*=-1;
				}
				return temp;
			}
			// Coincident endpoints fall back to the plain distance from first.
			return Math.Sqrt(Math.Pow((center.X-first.X),2)+Math.Pow((center.Y-first.Y),2));
		}
		//判断一个点是否在线上
		private bool Online(Point first ,Point second,Point test)
		{
			// The box test keeps the match within the segment's extent, and errorAllow (1 pixel)
			// bounds the distance from its line.
			if(BetweenLine(first,second,test)&& Distance(first,second,test)<=errorAllow)
			{
				return true;
			}
			return false;
		}
		
		//判断当前点是否在所有图元的线段之上，如果在任意一个线上则绘制为真
		protected bool FindLine(int x,int y)
		{
			Queue list=new Queue();
			Queue q;
			Point[] points;
			// Gathers endpoint pairs: every polygon edge, including the closing edge, and the
			// single segment of each two-top shape.
			foreach(ShapeDrawer p in shapeList)
			{
				if(p.NumberOfTop()>2)
				{
					q = p.GetDrawPoint();
					points=new Point[q.Count];
					Array.Copy(q.ToArray(),0,points,0,q.Count);
					//多边形
					for(int i=0;i<points.Length-1;i++)
					{
						list.Enqueue(points[i]);
						list.Enqueue(points[i+1]);
					}
					list.Enqueue(points[points.Length-1]);
					list.Enqueue(points[0]);
				}
				if(p.NumberOfTop()==2)
				{
					q = p.GetDrawPoint();
					points=new Point[q.Count];
					Array.Copy(q.ToArray(),0,points,0,q.Count);
					list.Enqueue(points[0]);		//为保证类型,同一的变量类型这儿是属于图元的
					list.Enqueue(points[1]);
				}
			}//得到所有句柄坐标
			//开始判断，看给出的点是否在线段之上
			Point[] allPoint=new Point[list.Count];
			Array.Copy(list.ToArray(),0,allPoint,0,list.Count);
			int length=allPoint.Length/2;
			// Segments are tested in list order, and the first match wins and overwrites Points.
			for(int i=0;i<length;i++)
			{
				if(Online(allPoint[2*i],allPoint[2*i+1],new Point(x,y)))
				{
					//记录线段端点，并输出
					Points[0]=allPoint[2*i];
					Points[1]=allPoint[2*i+1];
					return true;
				}
			}
			return false;
		}
		//获得离开始点较近的剖分点
		protected Queue GetDividePoint()
		{
			Queue list=new Queue();
			if(this.HasCompleted())
			{
				if(this.DivideNumber>1)
				{
					//先求总的x，y差值,X和Y的差值
					float X=Points[1].X-Points[0].X;
					float Y=Points[1].Y-Points[0].Y;
					for(int i=0;i<this.DivideNumber-1;i++)
					{
						// Each step divides the float difference before the cast truncates toward
						// zero. For (0,0)-(10,0) with 3 parts, the steps are 3.33 and 6.67, giving
						// (3,0) and (6,0).
						float addX=(i+1)*X/this.DivideNumber;	//x方向差值
						float addY=(i+1)*Y/this.DivideNumber;	//Y方向差值
						list.Enqueue(new Point(Points[0].X+(int)addX,Points[0].Y+(int)addY));
					}
				}
			}
			return list;
		}
		public void NextPoint(int x,int y)
		{
			if(counter==0)			//是否是绘制第一点
			{
				// Only the first click counts; a click off every segment leaves counter at 0, so
				// the next click is tried instead.
				bool OnLine=FindLine(x,y);	//判断是否在线上
				if(OnLine)
				{
					counter=1;
				}
				
			}		
			else
			{
				return ;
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
			if(counter>0)
			{
				return true;
			}
			return false;
		}
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new PredictLineDrawer(this.shapeList,this.DivideNumber);
		}
		public Rectangle GetDrawArea() 
		{
			int left=10000,top=10000,right=-10000,bottom=-10000;
			// Bounding box of the two endpoints only.
			foreach(Point p in Points)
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
			if(X>=r.X && X<=r.Right && Y>=r.Y && Y<=r.Bottom)
			{
				return true;
			}
			return false;
		}
		public void SetPos(int dx,int dy)
		{
			// Offset changes the array elements in place, because elements are accessed as
			// variables, so the whole segment moves.
			Points[0].Offset(dx,dy);
			Points[1].Offset(dx,dy);
		}
		public void SetAngle(double angle)
		{
			//对于不能旋转的图元，不属于要管的，直接返回
			return ;
		}
		
		/// <summary>
		/// Returning 0 keeps this mark out of the segment scans, which call GetDrawPoint only for
		/// shapes with two or more tops.
		/// </summary>
		public int NumberOfTop()
		{
			//用于图元分类用，本身无意义，给零
			return 0;
		}
		//获得本身的绘图点，用于图元分类信息得到
		public Queue GetDrawPoint()
		{
			//没有实际的绘图点
			return null;
		}
		public void DrawInfo(DrawTarget target)
		{
		}
		//图元的缩放
		public void Scale(double Value)
		{
			//目前没有缩放的必要
		}
		public void EnableRotateCenter(bool bEnable)
		{
		}
		public void SetRotateCenter(int cx,int cy)
		{
		}

		public void Draw(DrawTarget dt)
		{
			if(this.HasCompleted())
			{
				Queue list=this.GetDividePoint();
				foreach(Point p in list)
				{
					dt.DrawBlackPoint(p.X,p.Y);
				}
			}
		}
		//SVG格式的绘图方式
		public virtual void SVGDraw(XmlWriter SVGWriter)
		{
			if(this.HasCompleted())
			{
				Queue list=this.GetDividePoint();
				foreach(Point p in list)
				{
					// Each division point becomes a filled circle of radius 2.
					SVGWriter.WriteStartElement("circle");
					//开始画图
					SVGWriter.WriteAttributeString("fill","black");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("cx",p.X.ToString());
					SVGWriter.WriteAttributeString("cy",p.Y.ToString());
					SVGWriter.WriteAttributeString("r",2.ToString());
					SVGWriter.WriteEndElement();
				}
			}
		}
	}
}

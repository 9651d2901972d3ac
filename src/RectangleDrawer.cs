/*
 * Builds a rectangle from a clicked side p0–p1. The third point is turned perpendicular to that
 * side at p1, keeping the cursor's distance from p1. The fourth is p2 moved perpendicular again by
 * the length of p0–p1; it needs no click, because HasCompleted adds it.
 */
using System;
using System.Drawing;
using System.Collections;

namespace Draw2
{
	/// <summary>
	/// RectangleDrawer 的摘要说明。
	/// </summary>
	class RectangleDrawer:PolygonDrawer
	{
		public RectangleDrawer():base(4){}

		public override Point ModifyPoint(int x,int y)
		{
			if(this.GetPointCount()==2)
				return CalcModifyThirdPoint(x,y);
			else if(this.GetPointCount()==3)
				return CalcModifyFourthPoint();
			else  
				return new Point(x,y);
		}

		//生成新的ShapeDrawer
		public override ShapeDrawer NewShapeDrawer()
		{
			return new RectangleDrawer();
		}

		//计算第三个点
		private Point CalcModifyThirdPoint(int x,int y)
		{
			Queue q= this.GetPoints();
			Point[] p = new Point[q.Count];
			Array.Copy(q.ToArray(),p,q.Count);
			Point CP = new Point(x,y);
			double height = Math.Sqrt(Math.Pow(p[1].X-CP.X,2) + Math.Pow(p[1].Y-CP.Y,2));
			double angle = Math.Atan2(p[1].Y-p[0].Y,p[1].X-p[0].X);
			// MathUtil.Side picks the turn direction from p0→p1, and 0 is treated like 1. Example:
			// side (0,0)–(10,0), a cursor 6 units from (10,0) and Side -1 give angle π/2 and point
			// (10,6).
			int side = MathUtil.Side(CP,p[1],p[0]);
			if(side==-1)
				angle = angle + Math.PI/2;
			else if(side==1 || side==0)
				angle = angle - Math.PI /2;
            int Width = (int)Math.Round(height*Math.Cos(angle));
            int Hight = (int)Math.Round(height*Math.Sin(angle));
            return new Point(Width+p[1].X,Hight+p[1].Y);
		}


		//计算第四个点
        private Point CalcModifyFourthPoint()
		{
			Queue q= this.GetPoints();
			Point[] p = new Point[q.Count];
			Array.Copy(q.ToArray(),p,q.Count);

			double height = Math.Sqrt(Math.Pow(p[1].X-p[0].X,2) + Math.Pow(p[1].Y-p[0].Y,2));
			double angle = Math.Atan2(p[2].Y-p[1].Y,p[2].X-p[1].X);
			int side = MathUtil.Side(p[2],p[1],p[0]);
			if(side==-1)
				angle = angle + Math.PI/2;
			else if(side==1 || side==0)
				angle = angle - Math.PI /2;
			int Width = (int)Math.Round(height*Math.Cos(angle));
			int Hight = (int)Math.Round(height*Math.Sin(angle));
            return new Point(Width+p[2].X,Hight+p[2].Y);
			
		}

		//是否已经绘画完毕
		public override bool HasCompleted()
		{
			// HasCompleted changes state: at counter 3 it enqueues the computed fourth point and
			// advances counter, so later calls just return true.
			if(counter == 3)
			{
				this.points.Enqueue(CalcModifyFourthPoint());
				counter ++;
				return true;
			}
			else if(counter >= 4)
				return true;
			return false;
		}

	}
}

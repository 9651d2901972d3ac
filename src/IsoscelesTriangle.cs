/*
 * Builds an isosceles triangle from a clicked base p0–p1: once two points exist, ModifyPoint moves
 * the cursor onto the base's perpendicular bisector, keeping its distance from the base midpoint.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// IsoscelesTriangle 的摘要说明。
	/// </summary>
	class IsoscelesTriangle:PolygonDrawer
	{
		public IsoscelesTriangle():base(3){}

		public override Point ModifyPoint(int x,int y)
		{
		if(this.GetPointCount()==2)
				return CalcModifyPoint(x,y);
			else  
				return new Point(x,y);
		}

		//生成新的ShapeDrawer
		public override ShapeDrawer NewShapeDrawer()
		{
			return new IsoscelesTriangle();
		}

		//计算第三个点
		private Point CalcModifyPoint(int x,int y)
		{
			Queue q= this.GetPoints();
			Point[] p = new Point[q.Count];
			Array.Copy(q.ToArray(),p,q.Count);
			Point CurrentPoint = new Point(x,y);
			Point CenterPoint = new Point((p[1].X+p[0].X)/2,(p[1].Y+p[0].Y)/2);
			double height = Math.Sqrt(Math.Pow(CenterPoint.X-CurrentPoint.X,2) + 
				Math.Pow(CenterPoint.Y-CurrentPoint.Y,2));
			double angle = Math.Atan2(p[1].Y-p[0].Y,p[1].X-p[0].X);
			int side = MathUtil.Side(CurrentPoint,p[1],p[0]);
			// MathUtil.Side picks which way to turn from the base direction, and 0 is treated like
			// 1. Example: base (0,0)–(10,0), cursor (5,7) and Side -1 give angle π/2 and point
			// (5,7).
			if(side==-1)
				angle = angle + Math.PI/2;
			else if(side==1 || side==0)
				angle = angle - Math.PI /2;
			int Width = (int)Math.Round(height*Math.Cos(angle));
			int Hight = (int)Math.Round(height*Math.Sin(angle));
			return new Point(Width+CenterPoint.X,Hight+CenterPoint.Y);
		}
	}
}

/*
 * Draws a rhombus as a four-point polygon. Once two corners exist, the third is held at the first
 * side's length from the second corner. The fourth is derived as the parallelogram completion, so
 * all four sides match, and HasCompleted appends it itself.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Draw2
{
	class LozengeDrawer:PolygonDrawer
	{
		//确定中心点需要指定点数，或者自己完成也可以
		public LozengeDrawer():base(4)
		{
			
		}
		//动态绘制中修改坐标点
		public override Point ModifyPoint(int x,int y)
		{
			if(GetPointCount()==2)
			{
				return CalcModifyThirdPoint(x,y);
			}
			else if(GetPointCount()==3)
			{
				return CalcModifyFourthPoint();
			}
			return new Point(x,y);
		}
		public override ShapeDrawer NewShapeDrawer()
		{
			return new LozengeDrawer();
		}
		
		//该怎么判断绘图完毕
		public override bool HasCompleted()
		{
			// Calling this after the third click appends the derived fourth corner and advances
			// counter.
			if(counter==3)
			{
				points.Enqueue(CalcModifyFourthPoint());
				counter++;
				return true;
			}
			else if(counter>=4)
			{
				return true;
			}
			return false;
		}
		private Point CalcModifyThirdPoint(int x,int y)
		{
			Queue ps = GetPoints();
			Point[] ap = new Point[ps.Count];
			Array.Copy(ps.ToArray(),ap,ps.Count);
			Point p = new Point(x,y);
			double length = Math.Sqrt(Math.Pow((ap[1].X-ap[0].X),2)+Math.Pow((ap[1].Y-ap[0].Y),2));
			// Keeps the mouse's direction but the first side's length; corners (0,0) and (10,0)
			// with the mouse at (10,20) give (10,10).
			double angle = Math.Atan2((p.Y-ap[1].Y),(p.X-ap[1].X));
			int x1 = (int)Math.Round(length*Math.Cos(angle));
			int y1 = (int)Math.Round(length*Math.Sin(angle));
			return new Point(x1+ap[1].X,y1+ap[1].Y);
		}
		private Point CalcModifyFourthPoint()
		{
			Queue ps = GetPoints();
			Point[] ap = new Point[ps.Count];
			Array.Copy(ps.ToArray(),ap,ps.Count);
			// Fourth corner = first + third - second, so (0,0), (10,0) and (10,10) give (0,10).
			int x4 = (ap[0].X+ap[2].X)-ap[1].X;
			int y4 = (ap[0].Y+ap[2].Y)-ap[1].Y;
			return new Point(x4,y4);
		}
	}
}

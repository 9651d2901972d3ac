/*
 * Builds a parallelogram: after three clicks p0, p1, p2 the fourth corner is p0 + p2 − p1,
 * opposite p1, whatever the cursor position. Example: (0,0), (4,0), (6,3) give (2,3).
 */
using System;
using System.Collections;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// ParallelogramDrawer 的摘要说明。
	/// </summary>
	class ParallelogramDrawer:PolygonDrawer
	{
		public ParallelogramDrawer():base(4){}
		//修改点
 		public override Point ModifyPoint(int x,int y)
		{
			if(this.GetPointCount()==3)
				return CalcModifyFourthPoint();
			else  
				return new Point(x,y);
		}

		//生成新的ShapeDrawer
		public override ShapeDrawer NewShapeDrawer()
		{
			return new ParallelogramDrawer();
		}


		//计算第四个点
		private Point CalcModifyFourthPoint()
		{
			Queue q= this.GetPoints();
			Point[] p = new Point[q.Count];
			Array.Copy(q.ToArray(),p,q.Count);

			int x = p[0].X+p[2].X-p[1].X; 
			int y = p[0].Y+p[2].Y-p[1].Y;
			return new Point(x,y);			
		}
	}
}

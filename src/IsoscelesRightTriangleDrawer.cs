/*
 * Places a three-point polygon whose third point is snapped so the triangle has a right angle at
 * the second point and two equal legs.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Draw2 {
	/// <summary>
	/// IsoscelesRightTriangleDrawer 的摘要描述。
	/// </summary>
	internal class IsoscelesRightTriangleDrawer : PolygonDrawer {
		public IsoscelesRightTriangleDrawer() : base(3) {}

		public override Point ModifyPoint(int x, int y) {
			if (GetPointCount() == 2)
				return CalcModifyPoint(x, y);
			return new Point(x, y);
		}

		public override ShapeDrawer NewShapeDrawer() {
			return new IsoscelesRightTriangleDrawer();
		}

		private Point CalcModifyPoint(int x, int y) {
			Queue q = GetPoints();
			Point[] p = new Point[q.Count];
			Array.Copy(q.ToArray(), p, q.Count);
			Point cP = new Point(x, y);

			double len = Math.Sqrt( Math.Pow(p[1].X - p[0].X, 2) + Math.Pow(p[1].Y - p[0].Y, 2) );
			double radian = Math.Atan2(p[1].Y - p[0].Y, p[1].X - p[0].X); 
			// Side picks the perpendicular: for (0,0) and (100,0), len is 100 and radian 0, so k =
			// -1 gives (100,100) and k = 1 or 0 gives (100,-100).
			int k = MathUtil.Side(cP, p[1], p[0]);
			if (k == -1) {
				radian += Math.PI / 2;
			} else if (k == 1 || k == 0) {
				radian -= Math.PI / 2;
			}
			int tx = (int)System.Math.Round((len * Math.Cos(radian)));
			int ty = (int)System.Math.Round((len * Math.Sin(radian)));
			return new Point(tx + p[1].X, ty + p[1].Y);
		}
	}
}

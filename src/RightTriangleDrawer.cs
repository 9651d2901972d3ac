/*
 * Builds a right triangle by snapping its third point. Once two points exist, ModifyPoint replaces
 * the cursor position with a point that forms a right angle at the second point.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Draw2
{
	/// <summary>
	/// RightTriangleDrawerクラスはRightTriangle（直角三角形）を操作するクラスである.
	/// </summary>
	class RightTriangleDrawer:PolygonDrawer
	{
		public RightTriangleDrawer():base(3)
		{
		}

		public override Point ModifyPoint(int x, int y)
		{
			// Only the third point is adjusted; the first two are kept as given.
			if( this.GetPointCount() == 2 ) return this.CalcModifyPoint(x,y);
			else return new Point(x,y);
		}

		/// <summary>
		/// NewShapeDrawer関数はShapeDrawerの関数をオーバーライドする.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer(){
			return new RightTriangleDrawer();
		}

		/// <summary>
		/// CalcModifyPoint関数は回転させた直線に垂線を引いて、直角を描く
		/// </summary>
		private Point CalcModifyPoint(int x,int y){
			Queue qu = this.GetPoints();
			Point[] points = new Point[qu.Count];
			Array.Copy(qu.ToArray(),points,qu.Count);
			Point p = new Point(x, y);
			// 2番目の点から点pまでの距離
			double len = Math.Sqrt( Math.Pow(points[1].X - p.X , 2.0) + Math.Pow(points[1].Y - p.Y , 2.0) );
			// 1番目の点から2番目の点への直線の角度
			double radian = Math.Atan2(points[1].Y - points[0].Y , points[1].X - points[0].X);
			int side = MathUtil.Side(p,points[1],points[0]);
			// 点pは直線の左にある場合
			if(side == -1){
				// 直線に垂直な方向
				radian += Math.PI / 2;
			}else if(side == 1 || side == 0){
				// 直線に垂直な方向
				radian -= Math.PI / 2;
			}
			// The result lies len from points[1], along the direction of the first edge turned a
			// quarter turn, with Side choosing the sign. With points (0,0) and (10,0), a cursor 7
			// away and Side -1, radian goes from 0 to π/2 and the result is (10,7).
			int plusX = (int)Math.Round(len * Math.Cos(radian));
			int plusY = (int)Math.Round(len * Math.Sin(radian));
			return new Point(plusX + points[1].X,plusY + points[1].Y);
		}
	}
}

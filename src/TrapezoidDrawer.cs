/*
 * Builds a trapezoid by snapping its fourth point so that the edge from the third point runs
 * parallel to the edge between the first two points.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Draw2
{
	/// <summary>
	/// TrapezoidDrawerクラスはTrapezoid（台形）を操作するクラスである.
	/// </summary>
	class TrapezoidDrawer:PolygonDrawer
	{
		public TrapezoidDrawer():base(4)
		{
		}

		public override Point ModifyPoint(int x, int y)
		{
			// Only the fourth point is adjusted.
			if( this.GetPointCount() == 3 ) return this.CalcModifyFourthPoint(x,y);
			else return new Point(x,y);
		}

		/// <summary>
		/// NewShapeDrawer関数はShapeDrawerの関数をオーバーライドする.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer(){
			return new TrapezoidDrawer();
		}

		/// <summary>
		/// CalcModifyFourthPoint関数は台形を描く時の4番目の点を修正する
		/// 4番目の点は3番目の点から、1番目と2番目の点で定める辺に平行な方向に置く
		/// </summary>
		private Point CalcModifyFourthPoint(int x,int y){
			Queue qu = this.GetPoints();
			Point[] Rectangle = new Point[qu.Count];
			Array.Copy(qu.ToArray(),Rectangle,qu.Count);
			Point p = new Point(x, y);
			double len = Math.Sqrt( Math.Pow(Rectangle[2].X - p.X , 2.0) + Math.Pow(Rectangle[2].Y - p.Y , 2.0) );
			// The direction runs from Rectangle[1] to Rectangle[0], and the length is the cursor's
			// distance from Rectangle[2]. With (0,0), (10,0), (8,5) and cursor (2,6), len is about
			// 6.08, radian is π and the result is (2,5).
			double radian = Math.Atan2(Rectangle[0].Y - Rectangle[1].Y , Rectangle[0].X - Rectangle[1].X);
			int plusX = (int)Math.Round(len * Math.Cos(radian));
			int plusY = (int)Math.Round(len * Math.Sin(radian));
			return new Point(Rectangle[2].X + plusX,Rectangle[2].Y + plusY);
		}

	}
}

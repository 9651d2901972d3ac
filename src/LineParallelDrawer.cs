using System;
using System.Drawing;

namespace Draw2 {
	/// <summary>
	/// LineParallelDrawer 的摘要說明。
	/// </summary>
	internal class LineParallelDrawer : LinesDrawer {
		/// <summary>
		/// 初始化 LineParallelDrawer 類別的新執行個體。
		/// </summary>
		public LineParallelDrawer() {}

		public LineParallelDrawer(Point p1, Point p2) : base(p1, p2) {}


		//================================

		// Function : NewShapeDrawer
		// Description : 當要生新的Line時被呼叫 

		//================================

		public override ShapeDrawer NewShapeDrawer() {
			return new LineParallelDrawer(Points[0], Points[1]);
		}

		//==================================================
		//  以兩點求出直線方程式 : y = ax+b
		//          a = (y1 - y2) / (x1 - x2)
		//          b = y1 - a*x1 = y2 - a*x2
		//  以點斜式求出直線方程式 : y - y1 = k * (x - x1)
		//          k = (y1 - y2) / (x1 - x2)
		//          當 x1 == x2 ，則 k 為無窮大，利用點斜式求得的方程式是 : x = x1 (即所謂的垂直線)
		// 
		//  (注意：假設在我們的螢幕座標系統中，y 軸的方向是向下的，原點在左上角)

		//  求出 所有通過 點 (x2, y2)，且與 直線: y = ax+b 平行的 直線方程式 ，即求出 C 的值
		//          任一線 ，其 y = ax + C 
		//          就數學上來看，C可任取，會令人覺得上式中的C沒有意義。
		//          其實不然 ，它與 y 軸的相對位置有關，所以可將它 視 為 和 通過 點 (x2, y2) 之線 的一個截距。
		//==================================================

		//==================================================
		//  求出通過點 (x2, y2)，且方向向量為(Drawing Line 即 滑鼠點選的線)的方向向量平行的 直線方程式
		//==================================================



		private Point CalPoint(int x, int y) {
			// The line through Points[0] and Points[1] is written as a*x + b*y + c = 0, with (a,b)
			// normal to it. c is chosen so the line passes through Points[2].
			double a = Points[1].Y - Points[0].Y;
			double b = Points[0].X - Points[1].X;
			double c = -(Points[2].X * a + Points[2].Y * b);
			// a == 0 means the line is horizontal. b cannot also be 0, because NextPoint refuses
			// identical endpoints.
			if (a == 0) {
				//a == 0 則為平行 x 軸的線
				double ny = (-c) / b;
				return new Point(x, (int)ny);
			} else if (b == 0) {
				//b == 0 則為平行 y 軸的線（直線方程式為 x = x1）
				double nx = (-c) / a;
				return new Point((int)nx, y);
			} else {
				//一般的情況
				if (Math.Abs(a) < Math.Abs(b)) {
					double ny = (-c - a * x) / b;
					return new Point(x, (int)ny);
				} else {
					double nx = (-c - b * y) / a;
					return new Point((int)nx, y);
				}
			}
		}

		public override Point ModifyPoint(int x, int y) {
			if (flag) {
				return base.ModifyPoint(x, y);
			} else {
				// Snaps the cursor onto the parallel through Points[2] only while the fourth point
				// is pending.
				if (counter == 3) {
					return CalPoint(x, y);
				}
			}
			return new Point(x, y);
		}

	} //end of class LineParallelDrawer
} //end of namespace

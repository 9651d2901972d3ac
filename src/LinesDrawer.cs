/*
 * Draws one line segment in one of two modes set by flag. With the default constructor, two clicks
 * set Points[0] and Points[1]. With the two-point constructor those are a fixed reference line,
 * and two more clicks fill Points[2] and Points[3], the pair that is then drawn, moved and
 * exported. drawPoint turns the drawn pair by angle about its midpoint or a shared RotateCenter,
 * and GetDrawArea, Draw, SVGDraw and EnableRotateCenter work from its result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2 {
	/// <summary>
	/// LinesDrawer 的摘要說明。
	/// </summary>
	internal class LinesDrawer : ShapeDrawer, Drawable {
		
		// counter == 0, 表示實際沒有畫到任何點
		// counter == 1, 只有一個點
		// counter == 2, 兩個點，有可能是在拉圖樣時，movedrawer重新生成一個空白的圖樣，兩個點相同
		// counter == 3, 三個點
		// counter == 4, 四個點
		protected int counter;
		protected Point currentPoint; // 用來記錄目前游標的位置，接下來的一個點會在此位置
		/// <summary>
		/// Slots 0–1 hold the plain segment or the reference line, slots 2–3 the pair placed in
		/// parallel mode.
		/// </summary>
		protected Point[] Points;
		/// <summary>
		/// True for a plain two-click segment, false when Points[0..1] are a reference line.
		/// </summary>
		protected bool flag;
		protected double angle;
		private Point RotateCenter;
		private bool RotateCenterEnabled = true;

		/// <summary>
		/// 初始化 LinesDrawer 類別的新執行個體。
		/// </summary>
		public LinesDrawer() {
			counter = 0;
			Points = new Point[4];
			flag = true;
		}
		/// <summary>
		/// Starts at counter 2 so the next two clicks land in Points[2] and Points[3].
		/// </summary>
		public LinesDrawer(Point p1, Point p2) {
			counter = 2;
			Points = new Point[4];
			Points[0] = p1;
			Points[1] = p2;
			flag = false;
		}

		public void NextPoint(int x, int y) {
			if (counter == 0) {
				Points[0] = new Point(x, y);
				counter++;
			} else if (counter == 1) {
				// 為了checkLength，所以必須先做NextPoint的動作給Points[1]
				// 然後再判斷是否可hasCompleted(即長度是否為0)
				Points[1] = new Point(x,y);
				// A second click on the first point is stored but does not advance the counter, so
				// a zero-length segment never completes.
				if (!Points[1].Equals(Points[0]))
				{
					counter ++;					
				}
			} else if (counter >= 4)
				return;
			else {
				// Only counter 2 or 3 reaches here, so the index stays within the four slots.
				Points[counter] = new Point(x, y);
				counter++;
			}
		}

		public void CurrentPoint(int x, int y) {
			currentPoint = new Point(x, y);
		}

		/// <summary>
		/// LinesDrawer 的 ModifyPoint 維持滑鼠所在的位置，不作偏移修改
		/// </summary>
		/// <param name="x">游標的水平位置。</param>
		/// <param name="y">游標的垂直位置。</param>
		public virtual Point ModifyPoint(int x, int y) {
			return new Point(x, y);
		}

		/// <summary>
		/// A plain segment needs two points, a parallel-mode one four.
		/// </summary>
		public bool HasCompleted() {
			if (!flag) {
				if ( counter >= 4 ) return true;
			} else {
				if (counter >= 2)
					return true;
			}
			return false;
		}

		/// <summary>
		/// In either mode the new drawer takes this one's first two points as its reference line
		/// and waits for two more clicks.
		/// </summary>
		public virtual ShapeDrawer NewShapeDrawer() {
			return new LinesDrawer(Points[0], Points[1]);
		}

		public Rectangle GetDrawArea() {
			int MinX = 10000;
			int MinY = 10000;
			int MaxX = -10000;
			int MaxY = -10000;
			Point[] p = drawPoint();
			for (int i = 0; i < 2; i++) {
				if (MinX > p[i].X) MinX = p[i].X;
				if (MinY > p[i].Y) MinY = p[i].Y;
				if (MaxX < p[i].X) MaxX = p[i].X;
				if (MaxY < p[i].Y) MaxY = p[i].Y;
			}
			// Ends (10,20) and (50,20) give X 9, Y 19, width 41 and height 1, so Bottom is 20.
			return new Rectangle(MinX - 1, MinY - 1, MaxX - MinX + 1, MaxY - MinY + 1);
		}

		public bool IsIncluded(int X, int Y) {
			Rectangle rec = GetDrawArea();
			// The border counts, so a horizontal or vertical line can be hit.
			return (X >= rec.X && X <= rec.Right && Y >= rec.Y && Y <= rec.Bottom);
		}

		/// <summary>
		/// Only the drawn pair moves; in parallel mode the reference line stays put.
		/// </summary>
		public void SetPos(int dx, int dy) {
			if (!flag) {
				Points[2].Offset(dx, dy);
				Points[3].Offset(dx, dy);
			} else {
				Points[0].Offset(dx, dy);
				Points[1].Offset(dx, dy);
			}

		}

		public void SetAngle(double angle) {
			this.angle = angle;
		}

		/// <summary>
		/// As in PolygonDrawer, the drawn ends become the segment's own and the angle is reset.
		/// </summary>
		public void EnableRotateCenter(bool bEnable) {
			Point[] p = drawPoint();
			// Index of the drawn pair: 0 for a plain segment, 2 in parallel mode.
			int first = flag ? 0 : 2;
			Points[first] = p[0];
			Points[first + 1] = p[1];
			angle = 0;
			RotateCenterEnabled = bEnable;
		}

		public void SetRotateCenter(int cx, int cy) {
			RotateCenter = new Point(cx, cy);
		}

		/// <summary>
		/// Labels the rubber-band length, from the last fixed point to the cursor, at its midpoint
		/// while the drawn pair is still one point short.
		/// </summary>
		public void DrawInfo(DrawTarget target) {
			if (flag)
			{
				if (counter == 1)
				{
					Point p1 =  Points[0];
					Point p2 = currentPoint;
					double d = Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
					d = Math.Round(d, MathUtil.DigitAllowed());
					target.DrawString(d.ToString(), (p1.X + p2.X)/2, (p1.Y + p2.Y)/2);
				}
			}
			else
			{
				//draw middle line
				if (counter == 3)
				{
					Point p1 =  Points[2];
					Point p2 = currentPoint;
					double d = Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
					d = Math.Round(d, MathUtil.DigitAllowed());
					target.DrawString(d.ToString(), (p1.X + p2.X)/2, (p1.Y + p2.Y)/2);
				}
			}
		}

		/// <summary>
		/// All four slots scale about the origin, truncating toward zero, the reference line
		/// included.
		/// </summary>
		public void Scale(double Value) {
			//normal scale
			Point p = new Point(0, 0);
			for (int i = 0; i < 4; i++) {
				p = Points[i];
				Points[i] = new Point((int)(p.X * Value), (int)(p.Y * Value));
			}
		}
		
		public Queue GetDrawPoint() {
			return new Queue(drawPoint());
		}

		//依據角度計算轉換後的座標 
		//====================================
		// 座標之轉換為依據公式
		//	centerPoint：旋轉中心
		//	(x ,y)：原本想要旋轉的座標點
		//	fix_x,fix_y 須修正的座標值

		//	將該點做Translation，使該點在以旋轉中心為原點的系統中
		//	int mx = x - fix_x;
		//	int my = y - fix_y;
		//	依參考資料，做座標旋轉：
		//	nx = mx*cos(angle) - my*sin(angle)
		//	ny = mx*sin(angle) + my*cos(angle)
		//	說明：複軸座標以x水平向右，y垂直向下為正，但公式卻為常規的座標系統，
		//		  故此公式中，angle為逆時針旋轉量。
		//		mx，my為轉換之後的座標值應使用它來做法轉換。
		//
		//	將轉換概念的起點恢復至舊的座標系統時
		//	nx = nx + fix_x;
		//	ny = ny + fix_y;

		//====================================
		private Point rotatePoint(Point rotateP, Point centerPoint, double angle) {
			// A shared centre, when set, takes the place of the midpoint.
			if (!RotateCenterEnabled)
				centerPoint = RotateCenter;
		    //將該點做Translation，使該點在以旋轉中心為原點的系統中
			int mx = rotateP.X - centerPoint.X;				
			int my = rotateP.Y - centerPoint.Y;				
			//將座標旋轉
			int nx = (int)(mx * Math.Cos(this.angle) - my * Math.Sin(this.angle));				
			int ny = (int)(mx * Math.Sin(this.angle) + my * Math.Cos(this.angle));				
			//將轉換概念的起點恢復至舊的座標系統時
			nx += centerPoint.X;
			ny += centerPoint.Y;				
			return new Point(nx, ny);
		}

		/// <summary>
		/// Turns the drawn pair about its integer midpoint: (0,0) and (10,0) at π/2 pivot on (5,0)
		/// and become (5,-5) and (5,5).
		/// </summary>
		private Point[] drawPoint()
		{
			if(flag){
				Point[] transformedPoint = new Point[2];
				int centerx = (Points[0].X+Points[1].X)/2;
				int centery = (Points[0].Y+Points[1].Y)/2;
				transformedPoint[0] = rotatePoint(Points[0],new Point(centerx,centery),angle);
				transformedPoint[1] = rotatePoint(Points[1],new Point(centerx,centery),angle);
				return transformedPoint;
			}
			else {
				Point[] transformedPoint = new Point[2];
				int centerx = (Points[2].X+Points[3].X)/2;
				int centery = (Points[2].Y+Points[3].Y)/2;
				transformedPoint[0] = rotatePoint(Points[2],new Point(centerx,centery),angle);
				transformedPoint[1] = rotatePoint(Points[3],new Point(centerx,centery),angle);
				return transformedPoint;
			}
		}

		public int NumberOfTop() {
			return 2;
		}

		/// <summary>
		/// Before completion the preview runs from the last fixed point to the cursor, unrotated.
		/// </summary>
		public void Draw(DrawTarget dt) {
			if (HasCompleted()) {
				Point[] p = drawPoint();
				dt.DrawLine(p[0].X, p[0].Y, p[1].X, p[1].Y);
			} else {
				if (!flag) {
					if (counter == 3) {
						dt.DrawLine(Points[2].X, Points[2].Y, currentPoint.X, currentPoint.Y);
					}
				} else {
					if (counter == 1) {
						dt.DrawLine(Points[0].X, Points[0].Y, currentPoint.X, currentPoint.Y);
					}
				}
			}
		}


		/// <summary>
		/// The defs record the already rotated ends with angle 0, so no rotation is stored apart
		/// from the points.
		/// </summary>
		public void SVGDraw(XmlWriter SVGWriter) {
			Point[] plist = drawPoint();

			SVGWriter.WriteStartElement("g");
				SVGWriter.WriteStartElement("defs");
					SVGWriter.WriteStartElement("shape");
					
						SVGWriter.WriteStartElement("type");
							SVGWriter.WriteString("polygon");
						SVGWriter.WriteEndElement();
						
						SVGWriter.WriteStartElement("pointNumber");
							SVGWriter.WriteString("2");
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("points");
							System.Text.StringBuilder temp = new System.Text.StringBuilder();
							foreach (Point p in plist) {
								temp.Append(p.X).Append(',').Append(p.Y).Append(' ');
							}
							SVGWriter.WriteString(temp.ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("angle");
							SVGWriter.WriteString("0");
						SVGWriter.WriteEndElement();
					
					SVGWriter.WriteEndElement();
   			    SVGWriter.WriteEndElement();
    			
				SVGWriter.WriteStartElement("line");
                    SVGWriter.WriteAttributeString("fill", "none");
                    SVGWriter.WriteAttributeString("stroke", "black");
                    SVGWriter.WriteAttributeString("stroke-width", "1");
        			SVGWriter.WriteAttributeString("x1", plist[0].X.ToString());
        			SVGWriter.WriteAttributeString("y1", plist[0].Y.ToString());
        			SVGWriter.WriteAttributeString("x2", plist[1].X.ToString());
        			SVGWriter.WriteAttributeString("y2", plist[1].Y.ToString());
        		SVGWriter.WriteEndElement();

			SVGWriter.WriteEndElement();
		}
	}
}

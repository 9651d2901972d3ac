/*
 * Builds an equilateral triangle from a centre and one corner, with a circle of half the
 * centre-to-corner distance, which for such a triangle is the inscribed circle. Two NextPoint
 * calls place the centre and then the corner; while only the centre is set, Draw and DrawInfo
 * follow the cursor stored by CurrentPoint. Once complete, Draw, GetDrawPoint and SVGDraw pass
 * both points, a pivot and the angle to MathUtil.affine and cache the result in transformedPoint.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2 {
	/// <summary>
	/// CircleScribedDrawer 的摘要說明。
	/// </summary>
	internal class CircleScribedDrawer : ShapeDrawer, Drawable {
		/// <summary>
		/// Number of NextPoint calls so far; 2 means centre and corner are both set, and the point
		/// constructor starts there.
		/// </summary>
		protected int counter;
		protected Point centerPoint;
		protected Point topPoint;
		protected Point currentPoint; // 用來記錄目前游標的位置，接下來的一個點會在此位置
		protected double angle;
		protected bool RotateCenterEnabled = true;
		/// <summary>
		/// Pivot used in place of centerPoint when RotateCenterEnabled is false.
		/// </summary>
		protected Point RotateCenter;
		/// <summary>
		/// Filled by Draw, GetDrawPoint and SVGDraw. GetDrawArea and EnableRotateCenter read it, so
		/// they fail before the first completed draw.
		/// </summary>
		protected Point[] transformedPoint;

		/// <summary>
		/// 初始化 CircleScribedDrawer 類別的新執行個體。
		/// </summary>
		public CircleScribedDrawer() {
			counter = 0;
		}
		public CircleScribedDrawer(Point centerP, Point topP, double angles) {
			centerPoint = centerP;
			topPoint = topP;
			angle = angles;
			counter = 2;
		}

		/// <summary>
		/// The first call puts both points at the click, so the preview has a top before the second
		/// click sets the corner; the counter grows on every call.
		/// </summary>
		public void NextPoint(int x, int y) {
			if (counter == 0) {
				centerPoint = topPoint = new Point(x, y);
			} else if (counter == 1) {
				topPoint = new Point(x, y);
			}
			counter++;
		}

		public void CurrentPoint(int x, int y) {
			currentPoint = new Point(x, y);
		}

		/// <summary>
		/// CircleScribedDrawer 的 ModifyPoint 維持滑鼠所在的位置，不作偏移修改
		/// </summary>
		/// <param name="x">游標的水平位置。</param>
		/// <param name="y">游標的垂直位置。</param>
		public Point ModifyPoint(int x, int y) {
			return new Point(x, y);
		}

		public bool HasCompleted() {
			if (counter == 2) {
				return true;
			}
			else
				return false;
		}

		public virtual ShapeDrawer NewShapeDrawer() {
			return new CircleScribedDrawer();
		}

		/// <summary>
		/// Bounding box of the three rotated corners with one extra pixel on the left and top; the
		/// inscribed circle lies inside the triangle, so it needs no room of its own.
		/// </summary>
		public virtual Rectangle GetDrawArea() {
			Point i = transformedPoint[0];
			Point j = transformedPoint[1];
			Point[] p = getTops(i, j);
			int MinX = 10000;
			int MinY = 10000;
			int MaxX = -10000;
			int MaxY = -10000;

			for (int k = 0; k < 3; k++) {
				if (MinX > p[k].X) MinX = p[k].X;
				if (MinY > p[k].Y) MinY = p[k].Y;
				if (MaxX < p[k].X) MaxX = p[k].X;
				if (MaxY < p[k].Y) MaxY = p[k].Y;
			}
			return new Rectangle(MinX - 1, MinY - 1, MaxX - MinX + 1, MaxY - MinY + 1);
		}

		public bool IsIncluded(int X, int Y) {
			Rectangle rec = GetDrawArea();

			return (X > rec.X && X < rec.Right && Y > rec.Y && Y < rec.Bottom);
		}

		/// <summary>
		/// Point is a struct, and Offset on the fields moves them in place; angle and pivot are
		/// kept.
		/// </summary>
		public void SetPos(int dx, int dy) {
			centerPoint.Offset(dx, dy);
			topPoint.Offset(dx, dy);
		}

		public void SetAngle(double angle) {
			this.angle = angle;
		}

		/// <summary>
		/// Bakes the current rotation into the stored points and resets the angle to 0, so a later
		/// pivot change does not turn the shape twice.
		/// </summary>
		public void EnableRotateCenter(bool bEnable) {
			centerPoint = transformedPoint[0];
			topPoint = transformedPoint[1];
			angle = 0;
			RotateCenterEnabled = bEnable;
		}

		public void SetRotateCenter(int cx, int cy) {
			RotateCenter = new Point(cx, cy);
		}

		/// <summary>
		/// Shows the side length at the middle of the first side: centre (0,0) and cursor (0,-100)
		/// give corners (0,-100) and (86,50), so d = sqrt(86² + 150²) ≈ 172.9 before rounding.
		/// </summary>
		public void DrawInfo(DrawTarget target) {
			if (counter == 1) {
				Point[] cp = getTops(centerPoint, currentPoint);
				int r = Radius(centerPoint, currentPoint);
				Point p1 =  cp[0];
				Point p2 = cp[1];
				double d = Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
				d = Math.Round(d, MathUtil.DigitAllowed());
				target.DrawString(d.ToString(), (p1.X + p2.X)/2, (p1.Y + p2.Y)/2);
			}
		}

		/// <summary>
		/// Scales about the origin, not about the centre, truncating toward zero; the angle is
		/// unchanged.
		/// </summary>
		public void Scale(double Value) {
			//normal scale
			Point p = centerPoint;
			Point p2 = topPoint;
			centerPoint = new Point((int)(p.X * Value), (int)(p.Y * Value));
			topPoint = new Point((int)(p2.X * Value), (int)(p2.Y * Value));
		}

		public int NumberOfTop() {
			return 3;
		}

		/// <summary>
		/// Refreshes transformedPoint as Draw does and returns the three corners; before completion
		/// the queue is empty and the cache is left as it was.
		/// </summary>
		public Queue GetDrawPoint() {
			if (HasCompleted()) {
				Point[] cp = new Point[2]{centerPoint, topPoint};
				if (RotateCenterEnabled) {
					transformedPoint = MathUtil.affine(cp, centerPoint, angle);
				} else {
					transformedPoint = MathUtil.affine(cp, RotateCenter, angle);
				}
				Point cp0 = transformedPoint[0];
				Point cp1 = transformedPoint[1];
				Point[] tops = getTops(cp0, cp1);
				return new Queue(tops);
			} else {
				return new Queue();
			}
		}

		public void Draw(DrawTarget dt) {
			if (HasCompleted()) {
				Point[] cp = new Point[2]{centerPoint, topPoint};
				if (RotateCenterEnabled) {
					transformedPoint = MathUtil.affine(cp, centerPoint, angle);
				} else {
					transformedPoint = MathUtil.affine(cp, RotateCenter, angle);
				}
				Point cp0 = transformedPoint[0];
				Point cp1 = transformedPoint[1];
				Point[] tops = getTops(cp0, cp1);
				int r = Radius(cp0, cp1);
				dt.DrawPolygon(tops);
				dt.DrawEclipse(cp0.X - r, cp0.Y - r, 2 * r, 2 * r);
			} else {
				// During placement the cursor stands for the corner and no rotation is applied.
				if (counter == 1) {
					Point[] tops;
					int r;
					tops = getTops(centerPoint, currentPoint);
					r = Radius(centerPoint, currentPoint);
					dt.DrawPolygon(tops);
					dt.DrawEclipse(centerPoint.X - r, centerPoint.Y - r, 2 * r, 2 * r);
					if (RotateCenterEnabled) {
						dt.DrawEclipse(centerPoint.X - r, centerPoint.Y - r, 2 * r, 2 * r);
					}
				}
			}
		}


		public virtual void SVGDraw(XmlWriter SVGWriter) {
			// Exports the points as drawn, turned by the angle.
			GetDrawPoint();
			Point[] tops = getTops(transformedPoint[0], transformedPoint[1]);

			SVGWriter.WriteStartElement("polygon");
                SVGWriter.WriteAttributeString("fill", "none");
                SVGWriter.WriteAttributeString("stroke", "black");
                SVGWriter.WriteAttributeString("stroke-width", "1");		
                System.Text.StringBuilder temp = new System.Text.StringBuilder();
				foreach (Point p in tops) {
					temp.Append(p.X).Append(',').Append(p.Y).Append(' ');
				}
				// Substring drops the trailing space, giving for example points="0,-100 86,50
				// -86,50".
				SVGWriter.WriteAttributeString("points", temp.ToString().Substring(0,temp.Length-1));
			SVGWriter.WriteEndElement();

			int radius = Radius(transformedPoint[0], transformedPoint[1]);
    		
			SVGWriter.WriteStartElement("circle");
                SVGWriter.WriteAttributeString("fill", "none");
                SVGWriter.WriteAttributeString("stroke", "black");
                SVGWriter.WriteAttributeString("stroke-width", "1");
                
  			    SVGWriter.WriteAttributeString("cx",transformedPoint[0].X.ToString());
   			    SVGWriter.WriteAttributeString("cy",transformedPoint[0].Y.ToString());
   			    SVGWriter.WriteAttributeString("r",radius.ToString());
   			SVGWriter.WriteEndElement();

		}

		/// <summary>
		/// tops[0] is the given corner; the other two turn its offset from the centre by 120° and
		/// 240° and truncate to int. With y pointing down they follow clockwise on screen: (0,-100)
		/// about (0,0) gives (86,50) and (-86,50).
		/// </summary>
		public Point[] getTops(Point center, Point top) {
			//回傳三個Points
			Point[] tops = new Point[3];
			tops[0] = top;
			int mx = top.X - center.X;
			int my = top.Y - center.Y;
			// This local angle is the fixed 120° step and hides the angle field.
			double angle = 2*System.Math.PI/3;
			int nx = (int)(mx * Math.Cos(angle) - my * Math.Sin(angle));
			int ny = (int)(mx * Math.Sin(angle) + my * Math.Cos(angle));
			tops[1] = new Point(center.X + nx, center.Y + ny);
			angle += 2*System.Math.PI/3;
			nx = (int)(mx * Math.Cos(angle) - my * Math.Sin(angle));
			ny = (int)(mx * Math.Sin(angle) + my * Math.Cos(angle));
			tops[2] = new Point(center.X + nx, center.Y + ny);
			return tops;
		}

		/// <summary>
		/// A distance of 100 gives 50.
		/// </summary>
		public virtual int Radius(Point center, Point top) {
			//回傳半徑
			double len = Math.Sqrt(Math.Pow(top.X-center.X, 2) + Math.Pow(top.Y-center.Y, 2));
			return (int)(len / 2);
		}

	}
}

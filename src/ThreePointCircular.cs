/*
 * Draws a circle through three clicked points and holds the arc geometry that fan shapes use.
 * NextPoint fills Points in order and raises counter, CurrentPoint previews the next free slot,
 * and the shape is complete at three points. Draw and GetDrawArea rotate copies of the points with
 * GetTransformedPoint, solve the circumcenter with getCenter and measure the radius with
 * getRadius. IsTriangle guards against collinear input. getArcPoints samples the whole circle and
 * keeps the samples between the first and third point on the side that holds the second.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;
namespace Draw2 {
	/// <summary>
	/// 세 점으로 원을 그리는 도구
	/// </summary>
	class ThreePointCircular : ShapeDrawer, Drawable {
		/// <summary>
		/// Always three slots: indices below counter are placed points, and the slot at counter
		/// holds the cursor preview.
		/// </summary>
		protected Point[] Points;
		/// <summary>
		/// Number of NextPoint calls; 3 or more means the shape is complete.
		/// </summary>
		protected int counter;
		/// <summary>
		/// Rotation in radians, passed directly to Math.Cos and Math.Sin.
		/// </summary>
		protected double angle;        //얼마만큼 회전시킬지=(Math.PI/4)*회전반경(Math.PI/4) 옵션창에서 인수를 받아옴
		protected Point RotateCenter;
		/// <summary>
		/// True rotates about the circumcenter, false about RotateCenter.
		/// </summary>
		protected bool RotateCenterEnabled = true;
		public ThreePointCircular() {//파라미터 없는 생성자
			Points = new Point[3];
		}
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="firstP"></param>첫번째 점
		/// <param name="secondP"></param>두번째 점
		/// <param name="thirdP"></param>세번째 점
		public ThreePointCircular(Point firstP, Point secondP, Point thirdP) {
			Points = new Point[3];
			Points[0] = firstP;
			Points[1] = secondP;
			Points[2] = thirdP;
			// Starts complete, so Draw renders straight away.
			counter = 3;
		}
		/// <summary>
		/// 삼각형이 형성되는 여부를 판단함
		/// </summary>
		/// <param name="p1"></param>첫번째 점
		/// <param name="p2"></param>두번째 점
		/// <param name="p3"></param>세번째 점
		/// <returns></returns>
		public bool IsTriangle(Point p1, Point p2, Point p3)//주어진 세 점이 삼각형을 형성함
		{
			double tempDbl = p1.X - p2.X;

			double tempDbl1 = p1.Y - p2.Y;
			double tempDbl2 = Math.Pow(p2.X, 2) + Math.Pow(p2.Y, 2) - Math.Pow(p1.X, 2) - Math.Pow(p1.Y, 2);
			tempDbl2 /= 2.0;

			double tempDbl3 = p1.X - p3.X;

			double tempDbl4 = p1.Y - p3.Y;
			double tempDbl5 = Math.Pow(p3.X, 2) + Math.Pow(p3.Y, 2) - Math.Pow(p1.X, 2) - Math.Pow(p1.Y, 2);
			tempDbl5 /= 2.0;
			// Compares the two products of the cross product of p1-p2 and p1-p3. Equal products
			// mean the points are collinear or repeated, which would make getCenter's divisor
			// zero. For (0,0), (1,1), (2,2) both products are 2, so the result is false.
			return !((tempDbl * tempDbl4) == (tempDbl3 * tempDbl1));
		}
		/// <summary>
		/// Rotates rotateP about center by angle radians and truncates the result to whole pixels,
		/// using the same arithmetic as GetTransformedPoint.
		/// </summary>
		public Point RotatePoint(Point center, Point rotateP, double angle) {
			int x1, y1, x2, y2;
			x1 = rotateP.X - center.X;
			y1 = rotateP.Y - center.Y;

			x2 = (int)(x1 * Math.Cos(angle) - y1 * Math.Sin(angle));
			y2 = (int)(x1 * Math.Sin(angle) + y1 * Math.Cos(angle));

			x2 = x2 + center.X;
			y2 = y2 + center.Y;

			return new Point(x2, y2);
		}
		/// <summary>
		/// 주어진 점을 이용해서 중심점을 구함
		/// </summary>
		/// <param name="p1"></param>첫번째 점
		/// <param name="p2"></param>두번째 점
		/// <param name="p3"></param>세번째 점
		/// <returns></returns>
		public Point getCenter(Point p1, Point p2, Point p3) {
			double a,b,c,d,e,f,x,y;

			// Each group encodes a perpendicular bisector: a*X + b*Y = c for p1-p2 and d*X + e*Y =
			// f for p1-p3, where c and f are half the differences of the squared distances from
			// the origin.
			a = p2.X - p1.X;
			b = p2.Y - p1.Y;
			c = Math.Pow(p2.X, 2) + Math.Pow(p2.Y, 2) - Math.Pow(p1.X, 2) - Math.Pow(p1.Y, 2);
			c /= 2.0;

			d = p3.X - p1.X;
			e = p3.Y - p1.Y;

			f = Math.Pow(p3.X, 2) + Math.Pow(p3.Y, 2) - Math.Pow(p1.X, 2) - Math.Pow(p1.Y, 2);
			f /= 2.0;

			// Cramer's rule on that system. With these numerators x holds the Y solution and y
			// holds the X solution, which is why the Point is built as (iy, ix). For (0,0), (2,0),
			// (0,4): a=2, c=2, e=4, f=8 and the divisor is 8, so x=2 and y=1, giving the center
			// (1,2).
			x = ((f * a) - (c * d)) / ((a * e) - (b * d));
			y = ((c * e) - (f * b)) / ((a * e) - (b * d));

			// Casting truncates toward zero, so the center can be off by less than a pixel.
			int iy = (int)y;
			int ix = (int)x;

			return new Point(iy, ix);
		}
		/// <summary> 다각형 좌표에서 중심을 구해서 중심을 기준으로 돌린다. </summary>
		protected Point[] GetTransformedPoint()
		{
			// The rotation center comes from the stored, unrotated points, so rotating about it
			// keeps the circle in place and only moves the three points along it.
			Point c;
			if(RotateCenterEnabled)
				c=getCenter(Points[0],Points[1],Points[2]);else
			c=RotateCenter;
		
		
		// Fills a new array and leaves Points as it was.
		Point[] ret=new Point[Points.Length];
			for(int i=0;i<Points.Length;++i)
			{
			Point p=Points[i];
			int x1,y1,x2,y2;
			x1=p.X-c.X;
			y1=p.Y-c.Y;
		
			x2=(int)(x1*Math.Cos(angle)-y1*Math.Sin(angle));
			y2=(int)(x1*Math.Sin(angle)+y1*Math.Cos(angle));
		
			x2=x2+c.X;
			y2=y2+c.Y;
			ret[i]=new Point(x2,y2);
		}
		return ret;
		}
		  
		/// <summary>
		/// 원의 반지름을 구함
		/// </summary>
		/// <param name="sta"></param>원점
		/// <param name="cent"></param>중심점
		/// <returns></returns>
		public int getRadius(Point sta, Point cent) {
			int xLen = Math.Abs(sta.X - cent.X);
            int yLen = Math.Abs(sta.Y - cent.Y);
		    
			double radius = Math.Sqrt(Math.Pow(xLen, 2) + Math.Pow(yLen, 2));
			// The distance is rounded to the nearest pixel: (0,0) to (3,4) gives 5.
			int iradius = (int)Math.Round(radius);
		
			return iradius;
		}
		/// <summary>
		/// 현재 드로잉중인 점
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void CurrentPoint(int x, int y) {
			// After completion the cursor no longer changes anything.
			if (counter >= 3) {
				//do nothing
			}
			else {
				// Writes the preview into the slot the next NextPoint will overwrite, so the
				// pending point tracks the cursor.
				Points[counter] = new Point(x, y);
			}
		}
		/// <summary>
		/// 다음 점
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void NextPoint(int x, int y) {
			// Calls after the third still raise counter but store nothing.
			if (counter == 0) {
				Points[0] = new Point(x, y);
			}
			else if (counter == 1) {
				Points[1] = new Point(x, y);
			}
			else if (counter == 2) {
				Points[2] = new Point(x, y);
			}

			counter++;
		}
		public void DrawInfo(DrawTarget dt) {
		}
		public void SetAngle(double angle) {
			this.angle = angle;
		}
		public void EnableRotateCenter(bool bEnable) {
			if (bEnable) {
				// Both branches bake the rotated positions into Points and clear angle, so
				// switching rotation centers does not move the shape on screen.
				Points = GetTransformedPoint();
				angle = 0;
			}
			else {
				Points = GetTransformedPoint();
				angle = 0;
			}

			RotateCenterEnabled = bEnable;
		}
		public void SetRotateCenter(int cx, int cy) {
			RotateCenter = new Point(cx, cy);
		}
		/// <summary>
		/// 확대 축소 메소드
		/// </summary>
		/// <param name="Value"></param>
		public void Scale(double Value) {
			Point p = new Point(0, 0);
			// Scales each point about the origin and truncates: (15,7) scaled by 1.5 gives
			// (22,10).
			for (int i = 0; i < 3; i++) {
				p = Points[i];
				Points[i] = new Point((int)(p.X * Value), (int)(p.Y * Value));
			}
		}
		/// <summary>
		/// 점을 재설정
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public virtual Point ModifyPoint(int x, int y)
		{ 
			return new Point(x,y);
		}
		/// <summary>
		/// 모든 점이 정해졌는지 여부를 반환
		/// </summary>
		/// <returns></returns>
		public bool HasCompleted() {
			if (counter >= 3) {
				return true;
			} else
				return false;
		}

		/// <summary>
		/// Fresh drawer with no points, for the next circle.
		/// </summary>
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new ThreePointCircular();
		}
		/// <summary>
		/// 도형을 그림
		/// </summary>
		/// <param name="dt"></param>
		public virtual void Draw(DrawTarget dt)
		{
			// Only drawn when complete and non-collinear; collinear points would give a zero
			// divisor in getCenter. The turned points are drawn, as GetDrawArea bounds them.
			if(HasCompleted()){
				
			if(IsTriangle(Points[0],Points[1],Points[2]))
            {
                Point[] ps = GetTransformedPoint();
                Point center = getCenter(ps[0], ps[1], ps[2]);
                int radius = getRadius(center, ps[0]);
                    
                // DrawEclipse takes the bounding square: its top-left is the center minus the
                // radius and its side is 2 * radius, so center (50,40) with radius 10 gives
                // (40,30,20,20).
                dt.DrawEclipse(center.X- radius, center.Y- radius, 2*radius, 2*radius);
                                    
            }

				}}

		public virtual void SVGDraw(XmlWriter SVGWriter) {
			SVGWriter.WriteStartElement("circle");
			SVGWriter.WriteAttributeString("fill", "none");
			SVGWriter.WriteAttributeString("stroke", "black");
			SVGWriter.WriteAttributeString("stroke-width", "1");
			// Exports the stored, unrotated Points as an SVG circle given by its center and radius
			// attributes.
			Point center = getCenter(Points[0], Points[1], Points[2]);
			int radius = getRadius(center, Points[0]);

			SVGWriter.WriteAttributeString("cx", center.X.ToString());
			SVGWriter.WriteAttributeString("cy", center.Y.ToString());


			SVGWriter.WriteAttributeString("r", radius.ToString());

			SVGWriter.WriteEndElement();
		}

		/// <summary>
		/// Takes bearings in degrees for start, middle and end. It returns 1 when going the
		/// increasing way from start reaches the middle before the end, -1 otherwise, and 0 when
		/// start equals end. Start 10, middle 90, end 180 gives 1; start 300, middle 10, end 100
		/// also gives 1, because that way passes through 360.
		/// </summary>
		private int getDirection(double angle1, double angle2, double angle3) {
			int direction = 0;

			if (angle1 < angle3) {
				if ((angle1 < angle2) && (angle2 < angle3)) {
					direction = 1;
				}
				else {
					direction = -1;
				}
			}
			else if (angle1 > angle3) {
				if ((angle1 > angle2) && (angle2 > angle3)) {
					direction = -1;
				}
				else {
					direction = 1;
				}
			}
			return direction;
		}

		/// <summary>
		/// Direction 1 is the arc swept in increasing degrees from start to end, wrapping past 360
		/// when start is larger; direction -1 is the other side of the circle. Any other direction,
		/// or start equal to end, returns false. With direction 1, start 300 and end 60, test 10 is
		/// on the arc and test 200 is not.
		/// </summary>
		private bool IsOnCircularArc(double startAngle, double endAngle, double testAngle, int direction) {
			bool outVal = false;

			if (direction == 1) {
				if (startAngle < endAngle) {
					if (startAngle <= testAngle && testAngle <= endAngle)
						outVal = true;
					else
						outVal = false;
				}
				else if (startAngle > endAngle) {
					if (startAngle <= testAngle || testAngle <= endAngle)
						outVal = true;
					else
						outVal = false;
				}
			}
			else if (direction == -1) {
				if (startAngle < endAngle) {
					if (startAngle <= testAngle && testAngle <= endAngle)
						outVal = false;
					else
						outVal = true;
				}
				else if (startAngle > endAngle) {
					if (startAngle <= testAngle || testAngle <= endAngle)
						outVal = false;
					else
						outVal = true;
				}
			}

			return outVal;
		}
		protected Point[] getArcPoints(Point[] points)//호의 좌표를 얻어옴
        {
			//Circle equation    (x1-h)^2 + (y1-k)^2 = (x2-h)^2 + (y2-k)^2    
            //표준방정식:(x-h)^2 +(y-k)^2=r^2 =(x1-h)^2 + (y1-k)^2 = (x2-h)^2 + (y2-k)^2  
			Point startP = points[0];//첫번째 점 얻어옴
			// Circle through the three points, with the radius measured from the first point.
			Point center = getCenter(points[0], points[1], points[2]);
			int radius = getRadius(points[0], center);


			//calculation of all points
			int a = radius;  //width
			int b = radius;  //height
			// n samples per quarter: x steps one pixel from n down to 0, giving 4n+3 slots that
			// cover every bearing, so radius 10 gives 43 samples.
			int n = radius;

			double[,] draws = new double[2, (4 * n) + 3];   //size of points
			int index = 0;//연산후 점의 개수를 셈
            // Each x is mirrored into four quadrants so the slots run by bearing from 0 up to 360:
            // 0 to 90 at slots 0..n, 90 to 180 at n+1..2n+1, 180 to 270 from slot 2n+1, and 270 to
            // 360 ending at slot 4n+2. Where two quadrants meet, their slots hold the same point.
            for (int x = n; x >= 0; x--) {
				int Xdraws = x;
				double Ydraws = b * (Math.Sqrt(Math.Pow(n, 2) - Math.Pow(Xdraws, 2)) / n);
				//1st qdrt points
				draws[0, index] = center.X + Xdraws;//수평좌표 
				draws[1, index] = center.Y + Ydraws;

				//2nd qdrt
				draws[0, (2 * n) + 1 - index] = center.X - Xdraws;
				draws[1, (2 * n) + 1 - index] = center.Y + Ydraws;

				//3rd qdrt
				draws[0, (2 * n) + 1 + index] = center.X - Xdraws;
				draws[1, (2 * n) + 1 + index] = center.Y - Ydraws;

				//4th qdrt
				draws[0, (4 * n) + 2 - index] = center.X + Xdraws;
				draws[1, (4 * n) + 2 - index] = center.Y - Ydraws;
				index++;
			}
			// Bearings of the start, end and middle points about the center, in degrees within
			// [0,360).
			double startAngle = Math.Atan2((points[0].Y - center.Y), (points[0].X - center.X));
			startAngle = startAngle * (180 / Math.PI);
			if (startAngle < 0)
				startAngle = 360 + startAngle;
			else if (startAngle > 360)
				startAngle = startAngle - 360;

			double endAngle = Math.Atan2((points[2].Y - center.Y), (points[2].X - center.X));
			endAngle = endAngle * (180 / Math.PI);
			if (endAngle < 0)
				endAngle = 360 + endAngle;
			else if (endAngle > 360)
				endAngle = endAngle - 360;

			double centerAngle = Math.Atan2((points[1].Y - center.Y), (points[1].X - center.X));
			centerAngle = centerAngle * (180 / Math.PI);
			if (centerAngle < 0)
				centerAngle = 360 + centerAngle;
			else if (centerAngle > 360)
				centerAngle = centerAngle - 360;

			int direction = getDirection(startAngle, centerAngle, endAngle);
			int arcCount = 0;
			double[,] arcPoints = new double[2, (4 * n) + 3];

			// When the arc covers bearing 0, the ascending scan collects the part just after 0
			// first and the part just before 360 last, with a gap between them.
			if (IsOnCircularArc(startAngle, endAngle, 0, direction)) {
				// Will hold the index of the last sample collected before the scan first leaves
				// the arc.
				int zeroAngleIndex = -1;

                for (int i = 0; i < (4 * n) + 3; i++)
                {
					double tempX = draws[0, i] - center.X;
					double tempY = draws[1, i] - center.Y;
					double tempAngle = Math.Atan2(tempY, tempX);
					tempAngle = tempAngle * (180 / Math.PI);

					if (tempAngle < 0)
						tempAngle = 360 + tempAngle;

					if (tempAngle > 360)
						tempAngle = tempAngle - 360;

					if (IsOnCircularArc(startAngle, endAngle, tempAngle, direction)) {
						arcPoints[0, arcCount] = tempX + center.X;
						arcPoints[1, arcCount] = tempY + center.Y;
						arcCount += 1;
					}
					else if (zeroAngleIndex == -1)
						zeroAngleIndex = arcCount - 1;
				}

				// Reversing the part up to zeroAngleIndex and then the rest turns
				// [0..60][300..360] into [60..0][360..300]. That is one unbroken run, so a
				// polyline through it draws no chord across the gap.
				for (int i = 0; i < ((zeroAngleIndex + 1) / 2); i++) {
					double tempX = arcPoints[0, i];
					double tempY = arcPoints[1, i];
					arcPoints[0, i] = arcPoints[0, zeroAngleIndex - i];
					arcPoints[1, i] = arcPoints[1, zeroAngleIndex - i];
					arcPoints[0, zeroAngleIndex - i] = tempX;
					arcPoints[1, zeroAngleIndex - i] = tempY;
				}

				zeroAngleIndex++;
				for (int i = zeroAngleIndex; i < ((zeroAngleIndex + arcCount) / 2); i++) {
					double tempX = arcPoints[0, i];
					double tempY = arcPoints[1, i];
					arcPoints[0, i] = arcPoints[0, (zeroAngleIndex + arcCount - 1) - i];
					arcPoints[1, i] = arcPoints[1, (zeroAngleIndex + arcCount - 1) - i];
					arcPoints[0, (zeroAngleIndex + arcCount - 1) - i] = tempX;
					arcPoints[1, (zeroAngleIndex + arcCount - 1) - i] = tempY;
				}
			}
			else {
				// An arc that avoids bearing 0 is collected in ascending order and is already
				// continuous.
				for (int i = 0; i < (4 * n) + 3; i++) {
					double tempX = draws[0, i] - center.X;
					double tempY = draws[1, i] - center.Y;
					double tempAngle = Math.Atan2(tempY, tempX);
					tempAngle = tempAngle * (180 / Math.PI);

					if (tempAngle < 0)
						tempAngle = 360 + tempAngle;

					if (tempAngle > 360)
						tempAngle = tempAngle - 360;

					if (IsOnCircularArc(startAngle, endAngle, tempAngle, direction)) {
						arcPoints[0, arcCount] = tempX + center.X;
						arcPoints[1, arcCount] = tempY + center.Y;
						arcCount += 1;
					}
				}
			}

			// Samples are truncated to whole pixels.
			Point[] outPoints = new Point[arcCount];
			index = 0;
            for (int i = 0; i < arcCount; i++) {
				double outX = arcPoints[0, i];
				double outY = arcPoints[1, i];
				outPoints[index++] = new Point((int)outX, (int)outY);
			}

			return outPoints;
		}
		  
		/// <summary>
		/// 도형 크기의 지정한 offset bound를 반환함
		/// </summary>
		/// <returns></returns>
		private Rectangle GetRectangle() {
			int minx = 10000, miny = 10000, maxx = -10000, maxy = -10000;
			return new Rectangle(minx - 1, miny - 1, maxx - minx + 1, maxy - miny + 1);
		}
		/// <summary>
		/// 원이 그려지는 영역을 반환함
		/// </summary>
		/// <returns></returns>
		public Rectangle GetDrawArea()
        {
			int left = Int32.MaxValue, right=Int32.MaxValue;
			Point[] ps=GetTransformedPoint();
			// Collinear points have no circle and no area.
			if (!IsTriangle(ps[0],ps[1],ps[2]))
				return new Rectangle();
			// Bounds the circle of the rotated points with a square that reaches one pixel further
			// at the top-left. Center (50,40) and radius 10 give Rectangle(39,29,21,21), so
			// IsIncluded accepts X from 40 to 59.
			Point c=getCenter(ps[0],ps[1],ps[2]);
			int radius=getRadius(c,ps[0]);
			left = c.X - radius;
			right = c.Y - radius;                   
        
            return new Rectangle(left - 1, right - 1, 2 * radius + 1, 2 * radius + 1);
		}
		/// <summary>
		/// 각각 마우스 이동 좌표만큼 이동
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		public void SetPos(int dx, int dy) {
			for (int i = 0; i < 3; i ++) {
				// Offset works in place here because Points[i] is an array element, not a copy.
				Points[i].Offset(dx, dy);//좌표계산후 덮어씌움
				
			}
		}
		/// <summary> 주어진 점이 기준 점 범위 내에 포함되는 지 판단한다.</summary>
		public bool IsIncluded(int X, int Y) {
			Rectangle area = GetDrawArea();
			return X > area.X && X < area.Right && Y > area.Y && Y < area.Bottom;
		}
		public int NumberOfTop() {
		
			return 1;
		}

		public System.Collections.Queue GetDrawPoint() {
            // Returns a new empty queue on each call; the circle keeps no list of rendered
            // vertices.
            return new System.Collections.Queue();
        }
	}
}

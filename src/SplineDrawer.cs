/*
 * Collects input points in a queue and treats the shape as finished once the same point arrives
 * twice in a row after at least three points. The stored points are rotated by angle about their
 * integer average or a set centre. A cubic spline is then fitted through them against normalised
 * chord length and sampled at SplineConstant+1 values. Drawing, bounds, hit testing and SVG output
 * all recompute the curve from the queue.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// Summary description for SplineDrawer.
	/// </summary>
	class SplineDrawer : ShapeDrawer,Drawable
	{
		/// <summary>
		/// Raw, unrotated input points; once complete, the last entry repeats the one before it,
		/// and GetDrawPoint leaves that entry out.
		/// </summary>
		private Queue points;
		private Point latestPoint;
		private Point secondLatestPoint;
		/// <summary>
		/// Rotation in radians, since GetDrawPoint passes it straight to Math.Cos and Math.Sin.
		/// </summary>
		private double angle;
		/// <summary>
		/// Replaces the average centre only while RotateCenterEnabled is false.
		/// </summary>
		private Point RotateCenter;
		private bool RotateCenterEnabled = true;
		private Point currentPoint;
		public SplineDrawer()
		{
			points = new Queue();
			// These start out different, so HasCompleted stays false until a repeated point is
			// accepted.
			latestPoint = new Point(-1,-1);
			secondLatestPoint = new Point(-2,-2);
		}
		public SplineDrawer(double angles,Queue SPoint)
		{
			angle = angles;
			points = SPoint;
			// Both tracking points are equal here, so a drawer built from existing points reports
			// itself complete at once.
			latestPoint = new Point(1,1);
			secondLatestPoint = latestPoint;
		}

		/// <summary>
		/// Gives the unsigned angle in degrees, 0 to 180, between the rays from AnglePoint to first
		/// and to second; directions of 350 and 10 differ by 340, which folds to 20.
		/// </summary>
		private double CalcAngle(Point first,Point second,Point AnglePoint)
		{
			double firstangle;
			double secondangle;
			double twoangle;

			firstangle = Math.Atan2(first.Y - AnglePoint.Y,first.X - AnglePoint.X);
			firstangle = firstangle * (180/Math.PI);
			if(firstangle < 0){//マイナスの時
				  firstangle = 360 + firstangle;
			}
			secondangle = Math.Atan2(second.Y - AnglePoint.Y,second.X - AnglePoint.X);
			secondangle = secondangle * (180/Math.PI);
			if(secondangle < 0){
			  secondangle = 360 + secondangle;
			}
			twoangle = secondangle - firstangle;
			twoangle = Math.Abs(twoangle);
			if(twoangle > 180){//3つの点を足すと180更に溢れてしまう時
			  twoangle = 360 - twoangle;
			}
			return Math.Abs(twoangle);
		}
		
		/// <summary>
		/// Fills z with spline coefficients for y over knots x: first a slope per interval, then
		/// forward elimination and back substitution of a tridiagonal system with both ends held at
		/// zero. It reads yy[2], so at least three knots are needed; a zero-length interval uses
		/// the raw difference as its slope, and a zero pivot gives 0.
		/// </summary>
		private void  maketable(double[] x, double[] y, double[] z) 
		{ 
		  int n = z.Length, i;
		  double [] xx = new double[n],yy = new double[n];
		  double mp;
		  
		  z[0] = 0.0;	z[n-1] = 0.0;
		  for(i=0; i<n-1; i++) { 
		    xx[i] = x[i+1] - x[i];
		    if(xx[i] != 0.0) {
		      yy[i+1] = (y[i+1] - y[i]) / xx[i];
		    }else{
		      yy[i+1] = y[i+1] - y[i];
		    }
		  }
		  z[1] = yy[2] - yy[1] - xx[0] * z[0];
		  yy[1] = 2.0 * (x[2] - x[0]);
		  for(i=1; i<n-2; i++) { 
		    if(yy[i] != 0.0) {
		      mp = xx[i] / yy[i];
		    }else{
		      mp = 0.0;
		    }
		    z[i+1] = yy[i+2] - yy[i+1] - z[i] * mp;
		    yy[i+1] = 2.0 * (x[i+2] - x[i]) - xx[i] * mp;
		  }
		  z[n-2] -= xx[n-2] * z[n-1];
		  for(i=n-2; i>0 ; i--) {
		    if(yy[i] != 0.0) {
		      z[i] = (z[i] - xx[i] * z[i+1])/ yy[i];
		    }else{
		      z[i] = 0.0;
		    }
		  }
		}
		
		/// <summary>
		/// The binary search finds the first knot not below t, then steps back to the left end of
		/// its interval; for x = {0, 0.4, 1} and t = 0.5 that is index 1, with sy = 0.1. A zero
		/// interval width is taken as 1.
		/// </summary>
		private double  spline(double t, double[] x, double[] y, double[] z) {
		  int min,max,mid;
		  double it, sy;
		  int n = x.Length;
		  min = 0; max = n-1;  
		  while(min < max) {
		    mid = (min+max)/2;
		    if(x[mid] < t) {
		      min = mid+1;
		    } else {
		      max = mid;
		    }
		  }
		  if(min > 0) min--;  
		  
		  it = x[min+1] - x[min];
		  sy = t - x[min];
		  if(it == 0) it = 1.0;
		  return ( ((z[min+1] - z[min]) * sy/it + z[min] * 3.0) * sy 
		           + (y[min+1] - y[min])/it - (z[min] * 2.0 + z[min+1]) * it ) * sy + y[min];
		}
		/////////
		private void  maketable2(double[] p, double[] x, double[] y, double[] a, double[] b) 
		{ 
		  int i;
		  double xx,yy;
		  int n = x.Length;
		  // p becomes cumulative chord length scaled to 0..1, so (0,0), (3,4), (3,10) give 0, 5,
		  // 11 and then 0, about 0.45, 1. If all points coincide, the total is set to 1 and every
		  // p stays 0.
		  p[0] = 0;
		  for(i=1; i<n; i++) {
		    xx = x[i] - x[i-1];
		    yy = y[i] - y[i-1];
		    p[i] = p[i-1] + Math.Sqrt(xx * xx + yy * yy);  // p is turned to 0 ~ 1 from 0 to the max
		  }
		  if(p[n-1] == 0) p[n-1] = 1;
		      
		  for(i=1; i<n; i++){ 
		    p[i]  /= p[n-1];
		  }
		  
		  
		  // x and y get separate tables against the same p, which makes the curve parametric.
		  maketable(p, x, a);
		  maketable(p, y, b);
		}
		/////////
		private void spline2(double t, double[] u, double[] v, double[] p, double[] x, double[] y, double[] a, double[] b) 
		{
		  // The one-element arrays u and v carry the results back to the caller.
		  u[0] = spline(t, p, x, a);
		  v[0] = spline(t, p, y, b);
		}

		private Queue GetSplinePoint ()
		{
			Queue drawPoints;
			// Uses the rotated points, so the fitted curve already includes the current angle.
			drawPoints = GetDrawPoint();
			Point[] pointArray = new Point[drawPoints.Count];

			Array.Copy(drawPoints.ToArray(),0,pointArray,0,drawPoints.Count);

			//////
			double[] xValue = new Double[pointArray.Length];
			for(int i = 0;i < pointArray.Length;i ++){
				  xValue[i] = pointArray[i].X;
			}
			double[] yValue = new Double[pointArray.Length];
			for(int i = 0;i < pointArray.Length;i ++){
				  yValue[i] = pointArray[i].Y;
			}
			//////
			double[] qx1 = new double[1];//temporary save the value from spline2 for butting in maketable2
			double[] qy1 = new double[1];
			int nn = xValue.Length;
			double[] t1 = new double[nn];
			double[] a1 = new double[nn];
			double[] b1 = new double[nn];

			int num = MathUtil.SplineConstant();  // number of segments of the curve
			double step = 1.0 / num;
			Queue tsp = new Queue();
			Point point1;
			maketable2(t1,xValue,yValue,a1,b1);
			// i runs from 0 to num inclusive, so 100 segments give 101 samples from t = 0 to t =
			// 1; coordinates are truncated to int.
			for(int i=0;i<=num;i++) {
					spline2(step * i,qx1,qy1,t1,xValue,yValue,a1,b1);
					point1 = new Point((int)qx1[0],(int)qy1[0]);
					tsp.Enqueue(point1);

			}//end for
			return tsp;

		}
		///
		public void NextPoint(int x, int y)
		{
			// With fewer than three points, a repeat of the last point is ignored. From three on,
			// a repeat is stored, which makes the two tracking points equal and completes the
			// shape.
			if (points.Count >= 3) {
				secondLatestPoint = latestPoint;
				latestPoint = new Point(x,y);
				points.Enqueue(new Point(x,y));
			}else{
				if(!latestPoint.Equals(new Point(x,y))){
					secondLatestPoint = latestPoint;
					latestPoint = new Point(x,y);
					points.Enqueue(new Point(x,y));
				}
			}
		}

		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x,y);
		}

		public Point ModifyPoint(int x, int y)
		{
		  return new Point(x,y);
		}
		public bool HasCompleted()
		{
			if(latestPoint.Equals(secondLatestPoint)){
				return true;   
			}
			return false;
		}

		public ShapeDrawer NewShapeDrawer()
		{
			return new SplineDrawer();
		}
		
		public Rectangle GetDrawArea()
		{
			Queue drawPoints;
			drawPoints = GetSplinePoint();
			Point[] pointArray = new Point[drawPoints.Count];

			Array.Copy(drawPoints.ToArray(),0,pointArray,0,drawPoints.Count);

			// Width and height add 1 so that both extreme pixels are inside; samples spanning x 5
			// to 9 give width 5.
			int xmin=10000;
			int ymin=10000;
			int xmax=-10000;
			int ymax=-10000;			
			for(int i=0;i<pointArray.Length;i++){
				if(xmin > pointArray[i].X){
					xmin = pointArray[i].X;
				}
				if(ymin > pointArray[i].Y){
					ymin = pointArray[i].Y;
				}
				if(xmax < pointArray[i].X){
					xmax = pointArray[i].X;
				}
				if(ymax < pointArray[i].Y){
					ymax = pointArray[i].Y;
				}
			}
			return new Rectangle(xmin,ymin,xmax-xmin+1,ymax-ymin+1);
		}

		public bool IsIncluded(int X, int Y)
		{
			Rectangle rect;
			rect = GetDrawArea();
			// The strict comparisons leave the box edges out, and the test is against the curve's
			// bounding box rather than the curve itself.
			return ((X>rect.X) && (X<rect.Right) && (Y>rect.Y) && (Y<rect.Bottom));
		}
		
		public void SetPos(int dx, int dy)
		{
			Point[] tempofpoints = new Point[points.Count];
			Array.Copy(points.ToArray(),tempofpoints,points.Count);

			for(int i=0;i<points.Count;i++){
				// Offset changes the array element in place, which works because Point is a struct
				// held in the array. The trailing repeat moves too, so completion is kept.
				tempofpoints[i].Offset(dx,dy);
			}
			points = new Queue(tempofpoints);
		}

		public void SetAngle(double angle)
		{
			this.angle = angle;
		}

		/// <summary>
		/// As in PolygonDrawer, the drawn points become the spline's own and the angle is reset; the
		/// last point again repeats the one before it.
		/// </summary>
		public void EnableRotateCenter(bool bEnable)
		{
			// p has one slot more than GetDrawPoint returns, so the copy fills all but the last
			// slot. Resetting angle stops the rotation being applied twice. At least two stored
			// points are needed.
			Point[] p = new Point[points.Count];
			GetDrawPoint().CopyTo(p,0);
			p[p.Length-1] = p[p.Length-2];
			points = new Queue(p);
			angle = 0;
			RotateCenterEnabled = bEnable;
		}

		public void SetRotateCenter(int cx, int cy)
		{
			RotateCenter = new Point(cx,cy);
		}

		public int NumberOfTop()
		{
			return  points.Count-1;
		}

		public Queue GetDrawPoint()
		{
			// The last queued point is the completion repeat and is left out; at least one stored
			// point is needed for a valid array size.
			Point[] originalPoints = new Point[points.Count-1];
			Array.Copy(points.ToArray(),originalPoints,points.Count-1);

			Point[] drawPoints = new Point[points.Count-1];

			int cx = 0;
			int cy = 0;
			int k;
			for(k=0;k<drawPoints.Length;k++){
				cx = cx + originalPoints[k].X;
				cy = cy + originalPoints[k].Y;
			}
			if(drawPoints.Length > 0){
				cx = (int) cx/drawPoints.Length;
				cy = (int) cy/drawPoints.Length;
			}
			// A shared centre, when set, takes the place of the average.
			if(!RotateCenterEnabled){
				cx = RotateCenter.X;
				cy = RotateCenter.Y;
			}

			int i = 0;
	
			foreach(Point p in originalPoints){
				int x = p.X - cx;
				int y = p.Y - cy;
				// Rotates about (cx, cy): for (0,0) and (2,0) at angle π/2 the centre is (1,0),
				// and the points become (1,-1) and (1,1) after truncation.
				int nx = (int) (x*Math.Cos(angle) - y*Math.Sin(angle));
				int ny = (int) (x*Math.Sin(angle) + y*Math.Cos(angle));
				nx = nx + cx;
				ny = ny + cy;
				drawPoints[i++] = new Point(nx,ny);
			}
			return new Queue(drawPoints);
		}

		public void DrawInfo(DrawTarget target)
		{
		}

		public void Scale(double Value)
		{
			Point[] tempofpoints = new Point[points.Count];
			Array.Copy(points.ToArray(),tempofpoints,points.Count);

			for(int i=0;i<points.Count;i++){
				tempofpoints[i] = new Point((int)(tempofpoints[i].X * Value),
												(int)(tempofpoints[i].Y * Value));
			}
			points = new Queue(tempofpoints);
		}
		
		public void Draw(DrawTarget dt)
		{
			// A finished shape is drawn as segments joining the spline samples; an unfinished one
			// shows its raw queued points as dots.
			if(HasCompleted()){
				Queue drawPoints;
				drawPoints = GetSplinePoint();
				Point[] pointArray = new Point[drawPoints.Count];

				Array.Copy(drawPoints.ToArray(),0,pointArray,0,drawPoints.Count);
				for(int i=0;i < pointArray.Length - 1 ;i++){
					dt.DrawLine(pointArray[i].X, pointArray[i].Y,
							  pointArray[i+1].X, pointArray[i+1].Y);
				}
			}else{
				if(points.Count >= 1){

					Point[] pointArray = new Point[points.Count];
					Array.Copy(points.ToArray(),0,pointArray,0,points.Count);
					for(int i=0;i<pointArray.Length;i++){
						dt.DrawPoint(pointArray[i].X, pointArray[i].Y);
					}
				}	
			}
		}
		//Out put xml format from here.Write a <g> area.<g> area is whole shape information.
		public void SVGDraw(XmlWriter SVGWriter)
		{
			// defs keeps the raw unrotated points, trailing repeat included, together with the
			// angle. Each line element carries one segment of the rotated, sampled curve.
			SVGWriter.WriteStartElement("g");
			//<defs>area.Write angle value and each point value of a shape.
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
				SVGWriter.WriteStartElement("type");
				SVGWriter.WriteString("spline");
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("points");
				StringBuilder pointString = new StringBuilder();
				foreach (Point p in points) {
				  pointString.Append(p.X).Append(',').Append(p.Y).Append(' ');
				}
				SVGWriter.WriteString(pointString.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("angle");
				SVGWriter.WriteString(angle.ToString());
				SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();

			SVGWriter.WriteEndElement();
		    //<defs>area end.Up to here above.

			
			//<line>information begin.Write a head point of a figure and end point.
			Queue drawPoints;
			drawPoints = GetSplinePoint();
			Point[] pointArray = new Point[drawPoints.Count];

			Array.Copy(drawPoints.ToArray(),0,pointArray,0,drawPoints.Count);


			for(int i=0;i < pointArray.Length - 1 ;i++){
				SVGWriter.WriteStartElement("line");
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width","1");
				SVGWriter.WriteAttributeString("x1",pointArray[i].X.ToString());
				SVGWriter.WriteAttributeString("y1",pointArray[i].Y.ToString());
				SVGWriter.WriteAttributeString("x2",pointArray[i + 1].X.ToString());
				SVGWriter.WriteAttributeString("y2",pointArray[i + 1].Y.ToString());
				SVGWriter.WriteEndElement();
			}//End for
			
			SVGWriter.WriteEndElement();
		}
	}
}

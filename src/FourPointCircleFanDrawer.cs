/*
 * Draws a circular sector: the first point is the centre, the second fixes the radius, and
 * ModifyPoint snaps any later point onto that circle. The counter, Points and currentPoint
 * inherited from the base class select which preview Draw renders until HasCompleted is true. The
 * finished shape takes its arc from getArcPoints and its centre from GetTransformedPoint. Those
 * feed screen drawing, the square used by GetDrawArea and hit testing, and SVGDraw. SVGDraw writes
 * both the parameters that define the fan and a closed outline polygon.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Text;

namespace Draw2
{
	/// <summary>
	/// FourPointCircleFanDrawer 的摘要说明。
	/// </summary>
	class FourPointCircleFanDrawer:FourPointCircularDrawer
	{
		public FourPointCircleFanDrawer()
		{
		}

		public FourPointCircleFanDrawer(Point []TopPoints,double angles,double beginAngle,double endAngle):
			base(TopPoints,angles,beginAngle,endAngle)
		{			
		}

		/// <summary>
		/// Keeps the direction from center to currentP but replaces its length with the radius from
		/// getRadius(start, center). Example: center (0,0), a radius of 10 and cursor (3,4) give
		/// Atan2 0.927 rad, so width 6, height 8 and result (6,8); the int casts truncate toward
		/// zero.
		/// </summary>
		public Point CalcModifyPoint(Point center,Point start,Point currentP)
		{
			int r = getRadius(start,center);
			double relativeA = Math.Atan2(currentP.Y - center.Y,currentP.X - center.X);
			double width = r * Math.Cos(relativeA);
			double heigth = r * Math.Sin(relativeA);
			return new Point(center.X+(int)width,center.Y+(int)heigth);
		}

		public override Point ModifyPoint(int x, int y)
		{
			// Snapping starts only once the centre and the radius point are stored; the first two
			// clicks come back unchanged.
			if(counter>=2)
				return CalcModifyPoint(Points[0],Points[1],new Point(x,y));
			return new Point(x,y);
		}

		public override void DrawInfo(DrawTarget target)
		{
			// While only the centre is set, shows the rubber-band radius and its length at its
			// midpoint, rounded to MathUtil.DigitAllowed() digits.
			if (counter == 1) 
			{
				Point p1 = this.Points[0];
				Point p2 = this.currentPoint;	
				double dis = Math.Sqrt(Math.Pow(p1.X-p2.X,2)+Math.Pow(p1.Y-p2.Y,2));
				dis = Math.Round(dis,MathUtil.DigitAllowed());
				target.DrawLine(p1.X, p1.Y, p2.X, p2.Y);
				target.DrawString(dis.ToString(),(p1.X+p2.X)/2,(p1.Y+p2.Y)/2);
			}
			base.DrawInfo(target);

		}

		public override void Draw (DrawTarget dt)
		{
			if(HasCompleted())
			{
				int radius = this.getRadius(Points[0],Points[1]);
				Point [] p = getArcPoints(radius,radius);
				Point []drawPoints= GetTransformedPoint();
				try // there is bug in drawing ellipse arc when r1=r2
				{
					dt.DrawEllipseArc(p);
					// The two straight edges join the transformed centre to the first and last arc
					// points, which closes the fan.
					dt.DrawLine(drawPoints[0].X,drawPoints[0].Y,p[0].X,p[0].Y);
					dt.DrawLine(drawPoints[0].X,drawPoints[0].Y,p[p.Length-1].X,p[p.Length-1].Y);
									
				}catch{}}
			else
			{
				if(counter == 1)
				{
					Point startP = Points[0];
					
					int radius = this.getRadius(startP,currentPoint);
					dt.DrawEclipse(startP.X-radius,startP.Y-radius,2*radius,2*radius);
				}
				else if(counter == 2)
				{
					Point centerP = Points[0];
					int radius = this.getRadius(centerP,Points[1]);
					// At counters 2 and 3 the circle comes from GetDrawArea, so it is centred on
					// the transformed first point; the lines from the centre show the point
					// already picked and the cursor.
					Rectangle r = this.GetDrawArea();
					dt.DrawEclipse(r.Left,r.Top,r.Width,r.Height);
					dt.DrawLine(centerP.X,centerP.Y,currentPoint.X,currentPoint.Y);
				}
				else if(counter == 3)
				{
					Point centerP = Points[0];
					int radius = this.getRadius(centerP,Points[1]);
					Rectangle r = this.GetDrawArea();
					dt.DrawEclipse(r.Left,r.Top,r.Width,r.Height);
					dt.DrawLine(centerP.X,centerP.Y,Points[2].X,Points[2].Y);
					dt.DrawLine(centerP.X,centerP.Y,currentPoint.X,currentPoint.Y);
				}
			}
		}

		public override void SVGDraw(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("g");
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");		
			SVGWriter.WriteString("fourpointcirclefandrawer");
			SVGWriter.WriteEndElement();
		
			SVGWriter.WriteStartElement("points");
			StringBuilder sb = new StringBuilder();
			foreach (Point pt in Points)
			{
				sb.Append(pt.X).Append(',').Append(pt.Y);
				sb.Append(' ');
			}
			
			SVGWriter.WriteString(sb.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("rotateangle");
			SVGWriter.WriteString(this.angle.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("startangle");
			SVGWriter.WriteString(this.beginAngle.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("endangle");
			SVGWriter.WriteString(this.endAngle.ToString());
			SVGWriter.WriteEndElement();
			// These two calls close shape and defs; the g opened first stays open until the last
			// line of the method.
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();

			int r = getRadius(this.Points[0],this.Points[1]);
			Point[] arcP = this.getArcPoints(r,r);
			Point p1 = this.Points[0];
			
			SVGWriter.WriteStartElement("polygon");
			SVGWriter.WriteAttributeString("fill","none");
			SVGWriter.WriteAttributeString("stroke","black");
			SVGWriter.WriteAttributeString("stroke-width","1");
			Point p= new Point();
			StringBuilder sb1 = new StringBuilder();
			for (int i = 0; i < arcP.Length; i++)
			{
				p = arcP[i];
				sb1.Append(p.X).Append(',').Append(p.Y);
				sb1.Append(' ');
			}
			// The outline lists the arc points and then the centre. The trailing comma added after
			// the centre is cut off by the Substring, e.g. arc (10,0),(0,10) and centre (0,0) give
			// "10,0 0,10 0,0".
			sb1.Append(p1.X).Append(',').Append(p1.Y).Append(',');
			SVGWriter.WriteAttributeString("points",sb1.ToString().Substring(0,sb1.Length-1));
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
		}

		public override ShapeDrawer NewShapeDrawer()
		{
			return new FourPointCircleFanDrawer();
		}

		public override Rectangle GetDrawArea()
		{
			int radius = this.getRadius(Points[1],Points[0]);
			Point[] p = GetTransformedPoint();
			int left = p[0].X-radius;
			int top = p[0].Y-radius;
			return new Rectangle(left,top,2*radius,2*radius);
		}

		public override bool IsIncluded(int X, int Y)
		{
			Rectangle ir = this.GetDrawArea();
			// Strict comparisons leave the square's border outside, and the test covers the whole
			// bounding square, not just the sector.
			return (X>ir.X && X<ir.Right && Y>ir.Y && Y<ir.Bottom);
		}
	}
}

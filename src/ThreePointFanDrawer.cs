/*
 * Draws a fan, a circular sector, from three clicks: the arc runs from the first to the third
 * point along the side that holds the second, and two radii join the circumcenter to the arc's
 * ends. It reuses the base class's point collection, rotation and arc sampling, and draws placed
 * points as dots until all three exist. SVG export writes the defining points and the angle under
 * defs, then the fan as a polygon of arc samples closed at the center.
 */
using System.Xml;
using System.Drawing;
using System.Text;
namespace Draw2 {
	/// <summary>
	/// ThreePointFanDrawer의 요약 설명입니다.
	/// </summary>
	class ThreePointFanDrawer : ThreePointCircular {
		public ThreePointFanDrawer() {
		}

		/// <summary>
		/// The base constructor stores the three points and marks the shape complete; only the
		/// rotation is added here.
		/// </summary>
		public ThreePointFanDrawer(Point firstP, Point secondP, Point thirdP, double angles) : base(firstP, secondP, thirdP) {
			angle = angles;
		}
		public override ShapeDrawer NewShapeDrawer() {
			return new ThreePointFanDrawer();
		}

	public override void Draw(DrawTarget dt){
		if(HasCompleted())
		{
			if(IsTriangle(Points[0],Points[1],Points[2]))
			{
				Point[] pointArr=GetTransformedPoint();
				Point[] arcPoint=getArcPoints(pointArr);
				Point c=getCenter(pointArr[0],pointArr[1],pointArr[2]);
				dt.DrawEllipseArc(arcPoint);
				// The first and last arc samples are the arc's ends, because getArcPoints returns
				// one unbroken run, so these two lines close the sector at the center.
				dt.DrawLine(c.X, c.Y, arcPoint[0].X, arcPoint[0].Y);
				dt.DrawLine(c.X, c.Y, arcPoint[arcPoint.Length - 1].X, arcPoint[arcPoint.Length - 1].Y);

			}
		}
		else {
			// While the shape is incomplete only placed points appear as dots; the cursor preview
			// is not drawn.
			int Cnt=counter;
			if(Cnt==1)
				{
				dt.DrawPoint(Points[0].X,Points[0].Y);
			}
		else if(Cnt==2)
			{
				dt.DrawPoint(Points[0].X,Points[0].Y);
				dt.DrawPoint(Points[1].X, Points[1].Y);
			}
			}}

		public override void SVGDraw(XmlWriter SVGWriter) {
			// Collinear points write nothing at all.
			if (IsTriangle(Points[0], Points[1], Points[2])) {				
				SVGWriter.WriteStartElement("g");
				SVGWriter.WriteStartElement("defs");
				SVGWriter.WriteStartElement("shape");
				SVGWriter.WriteStartElement("type");
				SVGWriter.WriteString("threepointfandrawer");
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("firstpoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[0].X.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[0].Y.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("secondpoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[1].X.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[1].Y.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("thirdpoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(Points[2].X.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(Points[2].Y.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("angle");
				SVGWriter.WriteString(angle.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();

				// The visible shape uses the rotated points, while defs hold the unrotated ones
				// and the angle.
				Point[] transformedPoints = GetTransformedPoint();
				Point[] ArcPoints = getArcPoints(transformedPoints);
				Point center = getCenter(transformedPoints[0], transformedPoints[1], transformedPoints[2]);

				SVGWriter.WriteStartElement("polygon");
				SVGWriter.WriteAttributeString("fill", "none");
				SVGWriter.WriteAttributeString("stroke", "black");
				SVGWriter.WriteAttributeString("stroke-width", "1");
                StringBuilder stringBuilder = new StringBuilder();
				foreach (Point p in ArcPoints) {
					stringBuilder.Append(p.X).Append(',').Append(p.Y).Append(' ');
			    }
				// The center is the last vertex, so the polygon's closing edge runs from it back
				// to the first arc sample; Substring trims the final separator.
				stringBuilder.Append(center.X).Append(',').Append(center.Y).Append(',');
			SVGWriter.WriteAttributeString("points", stringBuilder.ToString().Substring(0, stringBuilder.Length - 1));
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			}
		}
	}
}

/*
 * Arc shape built on the three-point base class. It uses the points and angle stored there, draws
 * the arc through DrawEllipseArc from the point list getArcPoints returns, and while points are
 * still being placed marks each one already set. SVGDraw writes the same arc as one path, preceded
 * by a defs record of the type, the three points and the angle.
 */
using System.Xml;
using System.Text;

namespace Draw2
{
	internal class ThreePointArcDrawer: ThreePointCircular
	{
		public ThreePointArcDrawer(): base()
		{
		}
		/// <summary>
		/// Builds a shape from stored points and sets angle after the base constructor has run.
		/// </summary>
		public ThreePointArcDrawer(System.Drawing.Point firstP, System.Drawing.Point secondP, System.Drawing.Point thirdP, double angles):base(firstP, secondP, thirdP)
		{
			angle = angles;
		}
		/// <summary>
		/// Returns a fresh, empty drawer rather than a copy.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer() { return new ThreePointArcDrawer();}
		public override void Draw(DrawTarget dt)
		{
			if(HasCompleted())
			{
				// Draw and SVGDraw use the same pair of base-class calls, so both outputs follow
				// the same point list.
				System.Drawing.Point[] arr = GetTransformedPoint();
				System.Drawing.Point[] point = getArcPoints(arr);
				dt.DrawEllipseArc(point);
			}
			else 
			{
				// Only counts 1 and 2 draw anything here; with no points placed, nothing is drawn.
				if(counter >= 1)
				{
					if(counter == 1)
					{
						dt.DrawPoint(Points[0].X, Points[0].Y);
					}
					else if(counter == 2)
					{
						dt.DrawPoint(Points[0].X, Points[0].Y);
						dt.DrawPoint(Points[1].X, Points[1].Y);
					}
				}
			}
		}
		/// <summary>
		/// Writes nothing unless IsTriangle accepts the three stored points.
		/// </summary>
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			if(IsTriangle(Points[0], Points[1], Points[2]))
			{
                SVGWriter.WriteStartElement("g");
                SVGWriter.WriteStartElement("defs");
                SVGWriter.WriteStartElement("shape");

                // write type
                SVGWriter.WriteStartElement("type");
                SVGWriter.WriteString("threepointarcdrawer");
                SVGWriter.WriteEndElement();


                // write firstPoint
                SVGWriter.WriteStartElement("firstpoint");
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(Points[0].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(Points[0].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();


                // write secondPoint
                SVGWriter.WriteStartElement("secondpoint");
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(Points[1].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(Points[1].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();


                // write thirdPoint
                SVGWriter.WriteStartElement("thirdpoint");
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(Points[2].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(Points[2].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();


                // write angle
                SVGWriter.WriteStartElement("angle");
                SVGWriter.WriteString(angle.ToString());
                SVGWriter.WriteEndElement();

                SVGWriter.WriteEndElement();//end shape
                SVGWriter.WriteEndElement();//end defs



				System.Drawing.Point[] arr = GetTransformedPoint();
				System.Drawing.Point[] point = getArcPoints(arr);
                SVGWriter.WriteStartElement("path");
                SVGWriter.WriteAttributeString("fill", "none");
                SVGWriter.WriteAttributeString("stroke", "black");
                SVGWriter.WriteAttributeString("stroke-width", "1");
                StringBuilder pathstr = new StringBuilder();

                // Joins the points into "M x,y x,y ...". Pairs after the first carry no command
                // letter, which SVG reads as implicit line-to, so the arc is written as a
                // polyline. Reading point[0] needs at least one point, or the index throws.
                int length = point.Length;
                System.Drawing.Point p = point[0];
                pathstr.Append('M').Append(p.X).Append(',').Append(p.Y).Append(' ');
                for (int i = 1; i < length; i++)
                {
                    pathstr.Append(point[i].X).Append(',');
                    pathstr.Append(point[i].Y).Append(' ');
                }
                // Drops the trailing space: points (1,2) and (3,4) give "M1,2 3,4 " and then "M1,2
                // 3,4".
                SVGWriter.WriteAttributeString("d", pathstr.ToString().Substring(0, pathstr.Length - 1));
                SVGWriter.WriteEndElement();
                // Closes the g element.
                SVGWriter.WriteEndElement();
			}	
		}
	}
}

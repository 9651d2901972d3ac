/*
 * Draws a full circle through three clicked points, with ThreePointCircular supplying the stored
 * Points, the counter, the collinearity test and the centre and radius helpers. Draw renders the
 * circle only when all three points are placed and IsTriangle holds; before that it marks each
 * placed point with a dot. SVGDraw records the three points in a defs block and adds a circle
 * element built from the stored Points.
 */
using System;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// Summary description for ThreePointCicrleDrawer.
	/// </summary>
	internal class ThreePointCicrleDrawer : ThreePointCircular
	{
		
		public ThreePointCicrleDrawer(): base()
		{
			
		}

		public ThreePointCicrleDrawer(Point first , Point second , Point third)
			:base(first , second , third)
		{
		}

		/// <summary>
		/// Returns a blank drawer for the next circle.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer()
		{
			return new ThreePointCicrleDrawer();
		}

		public override void Draw(DrawTarget dt)
		{
			if (HasCompleted())
			{
				// The test runs on the stored Points, while the centre and radius come from
				// GetTransformedPoint's result.
				if (IsTriangle(Points[0] , Points[1], Points[2]))
				{
					Point[] TransformedPoint = GetTransformedPoint();
					Point cen = getCenter(TransformedPoint[0],
						TransformedPoint[1] , TransformedPoint[2]);
					int rad = getRadius(cen , TransformedPoint[0]);
					dt.DrawEclipse(cen.X - rad , cen.Y - rad ,
						2*rad , 2*rad);
				}

			}
			else
			{
				// Before completion only dots appear, one for each placed point, and with counter
				// 0 nothing is drawn.
				if (counter >= 1)
				{
					if (counter == 1)
					{
						dt.DrawPoint(Points[0].X , Points[0].Y);
					}
					else
					{
						if (counter == 2)
						{
							dt.DrawPoint(Points[0].X , Points[0].Y);
							dt.DrawPoint(Points[1].X , Points[1].Y);
						}
					}

				}
			}
		}
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			
			// The g group holds the defs block with the three points and then the circle. Both
			// read Points directly, not GetTransformedPoint.
			SVGWriter.WriteStartElement("g");

			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");

			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("threepointcircledrawer");
			SVGWriter.WriteEndElement(); // type element
			
			SVGWriter.WriteStartElement("firstpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(((int)(Points[0].X)).ToString());
			SVGWriter.WriteEndElement(); // x element
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(((int)(Points[0].Y)).ToString());
			SVGWriter.WriteEndElement(); // y element
			SVGWriter.WriteEndElement(); // firstpoint element

			SVGWriter.WriteStartElement("secondpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(((int)(Points[1].X)).ToString());
			SVGWriter.WriteEndElement(); // x element
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(((int)(Points[1].Y)).ToString());
			SVGWriter.WriteEndElement(); // y element
			SVGWriter.WriteEndElement(); // secondpoint element

			SVGWriter.WriteStartElement("thirdpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(((int)(Points[2].X)).ToString());
			SVGWriter.WriteEndElement(); // x element
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(((int)(Points[2].Y)).ToString());
			SVGWriter.WriteEndElement(); // y element
			SVGWriter.WriteEndElement(); // thirdpoint element


			SVGWriter.WriteEndElement(); // shape element

			SVGWriter.WriteEndElement(); // defs element

			// Collinear points have no circle, so none is written, as none is drawn.
			if (IsTriangle(Points[0] , Points[1], Points[2]))
			{
			SVGWriter.WriteStartElement("circle");
			SVGWriter.WriteAttributeString("fill" ,"none");
			SVGWriter.WriteAttributeString("stroke","black");
			SVGWriter.WriteAttributeString("stroke-width" , "1");
			// cx, cy and r are written as whole numbers through the int casts.
			Point cen = getCenter(Points[0] , Points[1] , Points[2]);
			int rad = getRadius(Points[0],cen);
			SVGWriter.WriteAttributeString("cx" , 
				System.Convert.ToString((int)(cen.X)));
			SVGWriter.WriteAttributeString("cy" , 
				System.Convert.ToString((int)(cen.Y)));
			SVGWriter.WriteAttributeString("r" , 
				System.Convert.ToString((int)(rad)));
			
			
			SVGWriter.WriteEndElement(); // circle element
			}

			SVGWriter.WriteEndElement(); // g element
		}

	}
}

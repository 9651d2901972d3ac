/*
 * Marks a single point. Draw shows a dot at the placed point, or at the cursor until it is placed.
 * SVGDraw writes the point in a defs block followed by an X of two crossing lines.
 */
using System.Drawing;
using System.Xml;
namespace Draw2
{
	internal class XPointDrawer :PointDrawer
	{
		public XPointDrawer():base()
		{
			
		}
		public XPointDrawer(Point drawPoint):base(drawPoint)
		{
			
		}
		public override ShapeDrawer NewShapeDrawer()
		{
			return new XPointDrawer();
		}
		public override void Draw(DrawTarget dt)
		{
			if (HasCompleted())
			{
				dt.DrawPoint(DrawPoint.X ,DrawPoint.Y);
			}
			else
			{
				// Until the click, the dot follows currentP, showing where the point will land.
				dt.DrawPoint(currentP.X,currentP.Y);
			}
		}
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("g");

			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			
			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("xpointdrawer");
			SVGWriter.WriteEndElement(); // type element
			
			// The base class writes the drawpoint element with x and y inside this shape element.
			base.SVGDraw(SVGWriter);
			
			SVGWriter.WriteEndElement(); // shape element
			SVGWriter.WriteEndElement(); // defs element

			// The two diagonals reach length on each side of the point. With length 2 at (10,10),
			// they run from (8,8) to (12,12) and from (8,12) to (12,8).
			SVGWriter.WriteStartElement("line");

			SVGWriter.WriteAttributeString("fill" , "none");
			SVGWriter.WriteAttributeString("stroke","black");
			SVGWriter.WriteAttributeString("stroke-width" , "1");
			SVGWriter.WriteAttributeString("x1",((int)(DrawPoint.X-length)).ToString());
			SVGWriter.WriteAttributeString("y1",((int)(DrawPoint.Y-length)).ToString());
			SVGWriter.WriteAttributeString("x2",((int)(DrawPoint.X+length)).ToString());
			SVGWriter.WriteAttributeString("y2",((int)(DrawPoint.Y+length)).ToString());
			SVGWriter.WriteEndElement(); // line

			SVGWriter.WriteStartElement("line");

			SVGWriter.WriteAttributeString("fill" , "none");
			SVGWriter.WriteAttributeString("stroke","black");
			SVGWriter.WriteAttributeString("stroke-width" , "1");
			SVGWriter.WriteAttributeString("x1",((int)(DrawPoint.X-length)).ToString());
			SVGWriter.WriteAttributeString("y1",((int)(DrawPoint.Y+length)).ToString());
			SVGWriter.WriteAttributeString("x2",((int)(DrawPoint.X+length)).ToString());
			SVGWriter.WriteAttributeString("y2",((int)(DrawPoint.Y-length)).ToString());
			SVGWriter.WriteEndElement(); // line

			SVGWriter.WriteEndElement(); // g element
		}
	}
}

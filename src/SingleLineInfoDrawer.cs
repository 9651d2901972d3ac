using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// Edge mark with one tick, the mark that LineInfoDrawer draws at the clicked point.
	/// </summary>
	class SingleLineInfoDrawer:LineInfoDrawer
	{
		public SingleLineInfoDrawer(ArrayList shapeList):base(shapeList)
		{
		}

		public SingleLineInfoDrawer(Point firstP,Point secondP,Point thirdP):base(firstP,secondP,thirdP)
		{
		}

		public override ShapeDrawer NewShapeDrawer()
		{
			return new SingleLineInfoDrawer(shapeList);
		}

		public override void SVGDraw(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("g");
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("singlelineinfodrawer");
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("firstpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(MarkPoints[0].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(MarkPoints[0].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("secondpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(MarkPoints[1].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(MarkPoints[1].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("markpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(MarkPoints[2].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(MarkPoints[2].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			base.SVGDraw(SVGWriter);
			SVGWriter.WriteEndElement();
		}
	}
}

using System;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// Point drawn as a filled black dot.
	/// </summary>
	class BlackPointDrawer : PointDrawer
	{
		public BlackPointDrawer() : base() { }
		public BlackPointDrawer(Point drawPoint)
			: base(drawPoint)
		{
		}

		public override ShapeDrawer NewShapeDrawer()
		{
			return new BlackPointDrawer();
		}

		public override void Draw(DrawTarget dt)
		{
			// Before completion the dot follows the mouse position held in currentP.
			if (this.HasCompleted())
			{
				dt.DrawBlackPoint(DrawPoint.X, DrawPoint.Y);
			}
			else
			{
				dt.DrawBlackPoint(currentP.X, currentP.Y);
			}
		}

		/// <summary>
		/// Writes readable shape data in defs, then a visible filled SVG circle of radius length.
		/// </summary>
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("g");
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("blackpointdrawer");
			SVGWriter.WriteEndElement();
			base.SVGDraw(SVGWriter);
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGDrawDot(SVGWriter);
			SVGWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes the visible dot, a filled circle of radius length at DrawPoint.
		/// </summary>
		protected void SVGDrawDot(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("circle");
			SVGWriter.WriteAttributeString("fill", "black");
			SVGWriter.WriteAttributeString("stroke", "black");
			SVGWriter.WriteAttributeString("stroke-width", "1");
			SVGWriter.WriteAttributeString("cx", Convert.ToString(DrawPoint.X));
			SVGWriter.WriteAttributeString("cy", Convert.ToString(DrawPoint.Y));
			SVGWriter.WriteAttributeString("r", Convert.ToString(length));
			SVGWriter.WriteEndElement();
		}
	}
}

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
			SVGDrawMarkPoints(SVGWriter, "singlelineinfodrawer");
			base.SVGDraw(SVGWriter);
			SVGWriter.WriteEndElement();
		}
	}
}

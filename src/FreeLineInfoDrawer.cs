/*
 * A tick-mark tool that works like LineInfoDrawer but exports itself under its own type name. Its
 * SVG group holds a defs block with the type and the three mark points, followed by the tick lines
 * the base class writes from its current tick queue.
 */
using System.Collections;
using System.Xml;
using System.Drawing;

namespace Draw2
{
    /// <summary>
    /// FreeLineInfoDrawer 。
    /// </summary>
    class FreeLineInfoDrawer:LineInfoDrawer
    {
        public FreeLineInfoDrawer(ArrayList shapeList) : base(shapeList)
        {
        }
        public FreeLineInfoDrawer(Point firstP,Point secondP,Point thirdP):base(firstP,secondP,thirdP)
        {
        }

        #region 复制操作接口

        public override ShapeDrawer NewShapeDrawer()
        {
            // The copy shares the same shape list reference, so it searches the edges of the same
            // shapes.
            return new FreeLineInfoDrawer(shapeList);
        }

        #endregion		
		
        #region DRAW
        public override void SVGDraw(XmlWriter SVGWriter)
        {
            // The g element opened here stays open while base.SVGDraw writes only line elements,
            // and is closed at the end of the method.
            SVGWriter.WriteStartElement("g");

            SVGWriter.WriteStartElement("defs");
            SVGWriter.WriteStartElement("shape");
            SVGWriter.WriteStartElement("type");
            SVGWriter.WriteString("freelineinfodrawer");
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
            // The clicked point is written under markpoint, after the two edge ends.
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

            // Writes nothing when the tick queue is empty, as it is before SetMarkLine first runs.
            base.SVGDraw(SVGWriter);

            SVGWriter.WriteEndElement();
        }
		
        #endregion
    }
}

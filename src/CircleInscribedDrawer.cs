/*
 * A circle drawer that adds its own SVG metadata on top of CircleScribedDrawer and otherwise
 * relies on it. SVGDraw opens a group and writes a defs block recording the type tag, the centre,
 * the top point and the rotation angle. It then lets the base class write its output inside that
 * same group before closing it. Radius and the constructors pass straight through to the base.
 */
using System.Drawing;
using System.Xml;

namespace Draw2
{
    class CircleInscribedDrawer : CircleScribedDrawer
    {

        /// <summary>
        /// Empty drawer, filled by user input through the base class.
        /// </summary>
        public CircleInscribedDrawer() { }

        /// <summary>
        /// Rebuilds a stored circle from the same three values SVGDraw records: centre, top point
        /// and rotation angle.
        /// </summary>
        public CircleInscribedDrawer(Point centerP, Point topP, double angles)
            : base(centerP, topP, angles)
        { }

        public override ShapeDrawer NewShapeDrawer()
        {
            // Returns a fresh, empty instance; no points or angle are carried over from this one.
            return new CircleInscribedDrawer();
        }
        /// <summary>
        /// Keeps the base radius calculation unchanged.
        /// </summary>
        public override int Radius(Point center, Point top)
        {
            return base.Radius(center, top);

        }

        public override void SVGDraw(XmlWriter SVGWriter)
        {
            SVGWriter.WriteStartElement("g");
            {
                SVGWriter.WriteStartElement("defs");
                {
                    SVGWriter.WriteStartElement("shape");
                    {
                        SVGWriter.WriteStartElement("type");
                        SVGWriter.WriteString("circleinscribeddrawer");
                        SVGWriter.WriteEndElement();

                        SVGWriter.WriteStartElement("centerpoint");
                        {
                            SVGWriter.WriteStartElement("x");
                            SVGWriter.WriteString(centerPoint.X.ToString());
                            SVGWriter.WriteEndElement();

                            SVGWriter.WriteStartElement("y");
                            SVGWriter.WriteString(centerPoint.Y.ToString());
                            SVGWriter.WriteEndElement();
                        }
                        SVGWriter.WriteEndElement();

                        // A reader must match this element name exactly, including the capital P,
                        // unlike the other lowercase tags.
                        SVGWriter.WriteStartElement("topPoint");
                        {
                            SVGWriter.WriteStartElement("x");
                            SVGWriter.WriteString(topPoint.X.ToString());
                            SVGWriter.WriteEndElement();

                            SVGWriter.WriteStartElement("y");
                            SVGWriter.WriteString(topPoint.Y.ToString());
                            SVGWriter.WriteEndElement();
                        }
                        SVGWriter.WriteEndElement();

                        SVGWriter.WriteStartElement("rotateangle");
                        SVGWriter.WriteString(angle.ToString());
                        SVGWriter.WriteEndElement();
                    }
                    SVGWriter.WriteEndElement();
                }
                SVGWriter.WriteEndElement();
                // The base output is written before the closing call below, so it nests inside
                // this group next to the defs block.
                base.SVGDraw(SVGWriter);
            }
            SVGWriter.WriteEndElement();
        }

    }
}

/*
 * Shapes implement both on-screen drawing and SVG XML export.
 */
using System.Xml;

namespace Draw2
{
    interface Drawable
    {
        void  Draw(DrawTarget dt);
        void SVGDraw(XmlWriter SVGWriter);
    }
}

/*
 * Draws the same equilateral triangle as CircleScribedDrawer, but with a circle through its
 * corners instead of one inside it. Doubling Radius turns the half distance into the full
 * centre-to-corner distance. GetDrawArea switches to the circle's square because the circle now
 * encloses the triangle. SVGDraw wraps the base drawing in a group whose defs hold a type tag, the
 * unrotated points and the angle.
 */
using System.Drawing;
using System.Xml;

namespace Draw2 {
	/// <summary>
	/// CircleCircumscribedDrawer 的摘要說明。
	/// </summary>
	internal class CircleCircumscribedDrawer : CircleScribedDrawer {
		/// <summary>
		/// 初始化 CircleCircumscribedDrawer 類別的新執行個體。
		/// </summary>
		public CircleCircumscribedDrawer() : base() {}
		public CircleCircumscribedDrawer(Point centerP, Point topP, double angles) : base(centerP, topP, angles) {}

		public override ShapeDrawer NewShapeDrawer() {
			return new CircleCircumscribedDrawer();
		}

		/// <summary>
		/// The base value is (int)(distance / 2), so doubling can lose one pixel: a distance of 101
		/// gives 2 * 50 = 100.
		/// </summary>
		public override int Radius(Point center, Point top) {
			return 2 * base.Radius(center, top);
		}

		/// <summary>
		/// Reads transformedPoint, so Draw, GetDrawPoint or SVGDraw must have run first; centre
		/// (50,50) with radius 40 gives the rectangle (10,10,80,80).
		/// </summary>
		public override Rectangle GetDrawArea() {
			Point cp0 = transformedPoint[0];
			Point cp1 = transformedPoint[1];
			int r = Radius(cp0, cp1);
			return new Rectangle(cp0.X - r, cp0.Y - r, 2 * r, 2 * r);
		}

		public override void SVGDraw(XmlWriter SVGWriter) {
			SVGWriter.WriteStartElement("g");
				SVGWriter.WriteStartElement("defs");
				SVGWriter.WriteStartElement("shape");
					SVGWriter.WriteStartElement("type");
						SVGWriter.WriteString("circlecircumscribeddrawer");
					SVGWriter.WriteEndElement();
					
					SVGWriter.WriteStartElement("centerpoint");
						SVGWriter.WriteStartElement("x");
							SVGWriter.WriteString(centerPoint.X.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("y");
							SVGWriter.WriteString(centerPoint.Y.ToString());
						SVGWriter.WriteEndElement();
					SVGWriter.WriteEndElement();
					
					SVGWriter.WriteStartElement("topPoint");
						SVGWriter.WriteStartElement("x");
							SVGWriter.WriteString(topPoint.X.ToString());
						SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("y");
							SVGWriter.WriteString(topPoint.Y.ToString());
						SVGWriter.WriteEndElement();
					SVGWriter.WriteEndElement();
					
					// The defs keep centerPoint, topPoint and angle apart, while base.SVGDraw
					// below writes the rotated points.
					SVGWriter.WriteStartElement("rotateangle");
						SVGWriter.WriteString(angle.ToString());
					SVGWriter.WriteEndElement();
					
				SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();

			base.SVGDraw(SVGWriter); //draw circle

			SVGWriter.WriteEndElement();
		}
	}
}

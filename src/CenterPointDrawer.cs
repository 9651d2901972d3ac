/*
 * Marks the midpoint of two clicked points with a black dot, on top of BlackPointDrawer's dot
 * drawing. NextPoint stores the first click, then the second, and sets DrawPoint from the two.
 * Draw previews the midpoint of the first click and the cursor until both clicks are in. SetPos
 * moves the stored clicks along with the dot, and SVGDraw saves both clicks before the dot itself.
 */
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// Two clicks; the centre (midpoint) of the two clicked points is marked with a black point.
	/// </summary>
	internal class CenterPointDrawer : BlackPointDrawer
	{
		private Point firstPoint, secondPoint;

		public CenterPointDrawer() : base()
		{
		}

		/// <summary>
		/// counter is set to 2 so a shape built from two known points counts as complete at once.
		/// </summary>
		public CenterPointDrawer(Point firstP, Point secondP) : base(Middle(firstP, secondP))
		{
			firstPoint = firstP;
			secondPoint = secondP;
			counter = 2;
		}

		private static Point Middle(Point p1, Point p2)
		{
			// Integer division truncates toward zero: (80,380) and (120,420) give (100,400), but
			// (1,0) and (2,0) give (1,0).
			return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
		}

		/// <summary>
		/// Clicks after the second return before counter++, so they change nothing.
		/// </summary>
		public override void NextPoint(int x, int y)
		{
			if (counter == 0)
				firstPoint = new Point(x, y);
			else if (counter == 1)
			{
				secondPoint = new Point(x, y);
				DrawPoint = Middle(firstPoint, secondPoint);
			}
			else
				return;
			counter++;
		}

		public override bool HasCompleted()
		{
			return counter >= 2;
		}

		public override ShapeDrawer NewShapeDrawer()
		{
			return new CenterPointDrawer();
		}

		public override void SetPos(int dx, int dy)
		{
			base.SetPos(dx, dy);
			firstPoint.Offset(dx, dy);
			// Offsetting the clicks as well keeps the saved first and second points in step with
			// the moved dot.
			secondPoint.Offset(dx, dy);
		}

		/// <summary>
		/// After the first click the centre follows the cursor.
		/// </summary>
		public override void Draw(DrawTarget dt)
		{
			// With counter 0 nothing is drawn, since there is no first point yet.
			if (HasCompleted())
				base.Draw(dt);
			else if (counter == 1)
			{
				Point c = Middle(firstPoint, currentP);
				dt.DrawBlackPoint(c.X, c.Y);
			}
		}

		public override void SVGDraw(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("g");
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("centerpointdrawer");
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("firstpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(firstPoint.X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(firstPoint.Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("secondpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(secondPoint.X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(secondPoint.Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGDrawDot(SVGWriter);
			SVGWriter.WriteEndElement();
		}
	}
}

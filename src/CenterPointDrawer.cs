using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// Two clicks; the centre (midpoint) of the two clicked points is marked with a point.
	/// </summary>
	internal class CenterPointDrawer : ShapeDrawer , Drawable
	{
		private Point firstPoint, secondPoint;
		private Point currentPoint;
		private int counter;
		private int length = 2;

		public CenterPointDrawer()
		{
			counter = 0;
		}

		public CenterPointDrawer(Point firstP, Point secondP)
		{
			firstPoint = firstP;
			secondPoint = secondP;
			counter = 2;
		}

		public void NextPoint(int x, int y)
		{
			if (counter == 0)
				firstPoint = new Point(x, y);
			else if (counter == 1)
				secondPoint = new Point(x, y);
			else
				return;
			counter++;
		}

		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x, y);
		}

		public Point ModifyPoint(int x, int y)
		{
			return new Point(x, y);
		}

		public bool HasCompleted()
		{
			return counter >= 2;
		}

		public ShapeDrawer NewShapeDrawer()
		{
			return new CenterPointDrawer();
		}

		/// <summary>
		/// The midpoint of the two points, or of the first point and the cursor while drawing.
		/// </summary>
		private Point GetCenter()
		{
			Point p2 = HasCompleted() ? secondPoint : currentPoint;
			return new Point((firstPoint.X + p2.X) / 2, (firstPoint.Y + p2.Y) / 2);
		}

		public Rectangle GetDrawArea()
		{
			if (HasCompleted() == false)
				return new Rectangle();
			Point c = GetCenter();
			return new Rectangle(c.X - length, c.Y - length, 2 * length, 2 * length);
		}

		public bool IsIncluded(int X, int Y)
		{
			Rectangle r = GetDrawArea();
			return X > r.X && X < r.Right && Y > r.Y && Y < r.Bottom;
		}

		public void SetPos(int dx, int dy)
		{
			firstPoint.Offset(dx, dy);
			secondPoint.Offset(dx, dy);
		}

		public void SetAngle(double angle)
		{
		}

		public int NumberOfTop()
		{
			return 0;
		}

		public Queue GetDrawPoint()
		{
			return null;
		}

		public void DrawInfo(DrawTarget target)
		{
		}

		public void Scale(double Value)
		{
		}

		public void EnableRotateCenter(bool bEnable)
		{
		}

		public void SetRotateCenter(int cx, int cy)
		{
		}

		public void Draw(DrawTarget dt)
		{
			if (counter == 0)
				return;
			Point c = GetCenter();
			dt.DrawBlackPoint(c.X, c.Y);
		}

		public void SVGDraw(XmlWriter SVGWriter)
		{
			Point c = GetCenter();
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

			SVGWriter.WriteStartElement("circle");
			SVGWriter.WriteAttributeString("fill", "black");
			SVGWriter.WriteAttributeString("stroke", "black");
			SVGWriter.WriteAttributeString("stroke-width", "1");
			SVGWriter.WriteAttributeString("cx", c.X.ToString());
			SVGWriter.WriteAttributeString("cy", c.Y.ToString());
			SVGWriter.WriteAttributeString("r", length.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
		}
	}
}

using System.Collections;
using System.Drawing;
using System.Xml;
namespace Draw2
{
	/// <summary>
	/// Base for single-click point shapes; the point is fixed by the first NextPoint call and the
	/// hit box spans length pixels on each side of it.
	/// </summary>
	internal class PointDrawer : ShapeDrawer , Drawable
	{
		protected Point DrawPoint;
		/// <summary>
		/// Zero until the point is placed, then one; HasCompleted tests for exactly one.
		/// </summary>
		protected int counter;
		protected Point currentP;
		protected int length = 2;
		private Point RotateCenter;
		private bool RotateCenterEnabled = true;
		// How far the turn about the shared centre has moved the point so far.
		private Size turned;
		public PointDrawer()
		{
			counter=0;
			DrawPoint = new Point();
			currentP = new Point(0,0);
		}

		public PointDrawer(Point drawPoint)
		{
			counter =1;
			DrawPoint = drawPoint;
			currentP = drawPoint;
		}
		/// <summary>
		/// Only the first click counts; later clicks are ignored once counter is one.
		/// </summary>
		public virtual void NextPoint(int x,int y)
		{
			if (counter==0)
			{
				DrawPoint = new Point(x,y);
				counter ++;
			}
		}
		public void CurrentPoint(int x,int y)
		{
			currentP = new Point(x,y);
		}
		public Point ModifyPoint(int x , int y)
		{
			return new Point(x,y);
		}
		public virtual bool HasCompleted()
		{
			if (counter==1)
				return true;
			else
				return false;
		}
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new PointDrawer();
		}
		/// <summary>
		/// An incomplete point has an empty rectangle, so IsIncluded then fails for every input.
		/// </summary>
		public Rectangle GetDrawArea()
		{
			if (HasCompleted())
			{
				return new Rectangle(
					DrawPoint.X - length,
					DrawPoint.Y - length,
					2*length,2*length);
			}
			else return new Rectangle();
		}
		/// <summary>
		/// Strict comparisons exclude the border: with length 2 and the point at (10,10), X must be
		/// 9, 10 or 11.
		/// </summary>
		public bool IsIncluded(int X , int Y)
		{
			Rectangle tmpR = GetDrawArea();
			if (X > tmpR.X &&  X < tmpR.Right &&
				Y > tmpR.Y && Y < tmpR.Bottom)
				return true;
			else return false;
		}
		public virtual void SetPos(int dx , int dy)
		{
			DrawPoint.Offset(dx,dy);
		}
		/// <summary>
		/// A point's own turn does nothing; about a shared centre the point moves, through SetPos so
		/// that subclasses move their other points with it.
		/// </summary>
		public void SetAngle(double angle)
		{
			if (RotateCenterEnabled)
				return;
			Point p = MathUtil.affine(DrawPoint - turned, RotateCenter, angle);
			Size move = new Size(p.X - DrawPoint.X, p.Y - DrawPoint.Y);
			SetPos(move.Width, move.Height);
			turned += move;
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
			//Nothing
		}
		public void Scale(double Value)
		{
			//Nothing to do
		}
		/// <summary>
		/// The point already stands where it was turned, so that place becomes its own.
		/// </summary>
		public void EnableRotateCenter(bool bEnable)
		{
			turned = Size.Empty;
			RotateCenterEnabled = bEnable;
		}


		public void SetRotateCenter(int cx, int cy)
		{
			RotateCenter = new Point(cx, cy);
		}
		public virtual void Draw(DrawTarget dt)
		{
		}
		/// <summary>
		/// Writes only the defining coordinates; subclasses wrap this inside their own shape
		/// element.
		/// </summary>
		public virtual void SVGDraw(XmlWriter SVGWriter)
		{
			SVGWriter.WriteStartElement("drawpoint");
					
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(((int)(DrawPoint.X)).ToString());
			SVGWriter.WriteEndElement(); // x element
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(((int)(DrawPoint.Y)).ToString());
			SVGWriter.WriteEndElement(); // y element
			SVGWriter.WriteEndElement(); // drawpoint element
		}
	}
}

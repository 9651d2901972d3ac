using System.Drawing;
using System.Windows.Forms;

namespace Draw2
{
	/// <summary>
	/// Drawing mode: clicks build the current drawer, and each finished shape joins the drawing in
	/// front while a new drawer of the same kind takes the next clicks.
	/// </summary>
	internal class DrawMode : OperationMode
	{
		private ShapeDrawerList shapeList;
		private ShapeDrawer drawer;

		public DrawMode(ShapeDrawerList shapeList, ShapeDrawer drawer)
		{
			this.shapeList = shapeList;
			this.drawer = drawer;
		}

		public void OnMouseDown(MouseEventArgs e)
		{
			Point p = drawer.ModifyPoint(e.X, e.Y);
			drawer.NextPoint(p.X, p.Y);
			if (drawer.HasCompleted())
			{
				shapeList.Insert(0, drawer);
				drawer = drawer.NewShapeDrawer();
			}
		}

		public void OnMouseUp(MouseEventArgs e)
		{
		}

		public void OnMouseMove(MouseEventArgs e)
		{
			Point p = drawer.ModifyPoint(e.X, e.Y);
			drawer.CurrentPoint(p.X, p.Y);
		}

		public void OnKeyDown(KeyEventArgs e)
		{
		}

		public void OnKeyUp(KeyEventArgs e)
		{
		}

		public void OnPaint(PaintEventArgs e)
		{
			GraphicsTarget gt = new GraphicsTarget(e.Graphics);
			foreach (ShapeDrawer sd in shapeList)
				sd.Draw(gt);
			drawer.Draw(gt);
			drawer.DrawInfo(gt);
		}

		public bool IsNull()
		{
			return true;
		}

		public void RemoveShape()
		{
		}
	}
}

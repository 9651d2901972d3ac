/*
 * Rotates a shape by dragging. A mouse press picks the first shape in the list whose draw area
 * contains the pointer and remembers the press point. Each move sets that shape's angle from the
 * drag direction, and release drops the selection. Painting draws the selected shape last with a
 * red frame.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// 旋转模式：拖动选中的图形来设置其角度
	/// </summary>
	public class RotateMode:OperationMode
	{
		private ArrayList shapeList;
		private ShapeDrawer selectedShape;
		private Point originPoint;
		public RotateMode(ArrayList shapeList)
		{
			this.shapeList=shapeList;
		}
		#region OperationMode Members

		public void OnMouseDown(MouseEventArgs e)
		{
			foreach(ShapeDrawer shapeDrawer in shapeList)
			{
				if(shapeDrawer.IsIncluded(e.X,e.Y))
				{
					selectedShape=shapeDrawer;
					originPoint =new Point(e.X,e.Y);
					break;
				}
			}

		}

		public void OnMouseUp(MouseEventArgs e)
		{
			selectedShape=null;
		}

		public void OnMouseMove(MouseEventArgs e)
		{
			if(selectedShape!=null)
			{
				int dx=e.X-originPoint.X;
				int dy=e.Y-originPoint.Y;
				double angle=0;
				// No movement keeps the angle at 0; otherwise Atan2 gives radians from the press
				// point, e.g. dragging straight down (dx 0, dy 10) gives π/2.
				if(dx!=0 || dy!=0)
				{
					angle= Math.Atan2(dy, dx);
				}
				selectedShape.SetAngle(angle);
			}
		}

		public void OnKeyDown(KeyEventArgs e)
		{
		}

		public void OnKeyUp(KeyEventArgs e)
		{
		}

		public void OnPaint(PaintEventArgs e)
		{
			Graphics g=e.Graphics;
			GraphicsTarget gt = new GraphicsTarget(g);
			foreach(ShapeDrawer shapeDrawer in shapeList)
			{
				if(shapeDrawer !=selectedShape)
				{
					shapeDrawer.Draw(gt);
				}
			}
			if(selectedShape!=null)
			{
				selectedShape.Draw(gt);
				using(Pen red=new Pen(Color.Red))
					g.DrawRectangle(red,selectedShape.GetDrawArea());
			}
		}

		public bool IsNull()
		{
			return selectedShape == null;
		}

		public void RemoveShape()
		{
		}

		#endregion
	}
}

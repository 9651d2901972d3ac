/*
 * Display mode that only paints: every unselected shape is drawn, then each shape in the selection
 * list is drawn on top with a red rectangle around its draw area. Mouse and keyboard input are
 * ignored, and IsNull always reports false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	///点对称模式：绘制所有图形，并用红框标出选中的图形
	/// </summary>
	internal class PointSymmetryMode:OperationMode
	{
		private ShapeDrawerList shapeDrawerList;
		private ArrayList selectedShapeList;
		
		public PointSymmetryMode(ShapeDrawerList shapeDrawerList, ArrayList selectedShapeList)
		{
			this.shapeDrawerList=shapeDrawerList;
			this.selectedShapeList = selectedShapeList;
		}
		#region OperationMode Members

		public void OnMouseDown(MouseEventArgs e)
		{
		}

		public void OnMouseUp(MouseEventArgs e)
		{
		}

		public void OnMouseMove(MouseEventArgs e)
		{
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
			foreach(ShapeDrawer shapeDrawer in shapeDrawerList)
			{
				// Selected shapes are skipped here so each is drawn once, after the others, and
				// its frame stays on top.
				if(selectedShapeList.IndexOf(shapeDrawer) == -1)
				{
					shapeDrawer.Draw(gt);
				}
			}
			foreach(ShapeDrawer shapeDrawer in selectedShapeList)
			{
				//draw rectangle
				shapeDrawer.Draw(gt);
				using(Pen red=new Pen(Color.Red))
					g.DrawRectangle(red,shapeDrawer.GetDrawArea());
			}
		}

		public bool IsNull()
		{
			return false;
		}

		public void RemoveShape()
		{
		}

		#endregion
	}
}

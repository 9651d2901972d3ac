using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
namespace Draw2 {
	/// <summary>
	/// 도형을 선택하는 기능을 가진 클래스
	/// </summary>
	public class SelectMode : OperationMode {
		/// <summary>
		/// Shared with the owner form; RemoveShape edits it directly.
		/// </summary>
		ArrayList shapeList;
		ArrayList SelectedShapeList = new ArrayList();
		System.Drawing.Point BeforePoint;
        System.Windows.Forms.Form owner;
		bool ShiftIsPressed;//shift버튼
		
		public SelectMode(ArrayList shapeList, Form owner) {
			this.shapeList = shapeList;
			this.owner = owner;
		}
		
		public SelectMode(ArrayList shapeList, Form owner, ArrayList selectedShapeList) {
			this.shapeList = shapeList;
			this.owner = owner;
			this.SelectedShapeList = selectedShapeList;
		}
		/// <summary>
		/// 선택한 도형의 ArrayList를 받아옴
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSelectedShapeList() {
			return SelectedShapeList;
		}
		/// <summary>
		/// 선택한 도형의 확대, 축소 기능
		/// </summary>
		/// <param name="Value"></param>
		public void SetScale(double Value) {
			foreach (ShapeDrawer drawer in SelectedShapeList) {
				drawer.Scale(Value);
			}
			owner.Invalidate();
		}
		public void OnMouseDown(MouseEventArgs e) {
			// The first hit in list order wins; Shift toggles it in the selection, otherwise it
			// becomes the only selected shape.
			foreach (ShapeDrawer drawer in shapeList) {
				if (drawer.IsIncluded(e.X, e.Y)) {
					if (ShiftIsPressed) {
						if (SelectedShapeList.Contains(drawer)) {
							SelectedShapeList.Remove(drawer);
						}
						else {
							SelectedShapeList.Add(drawer);
						}
					}
					else {
						SelectedShapeList.Clear();
						SelectedShapeList.Add(drawer);
					}

					BeforePoint = new Point(e.X, e.Y);
					// The SizeAll cursor doubles as the flag that lets OnMouseMove drag.
					owner.Cursor = Cursors.SizeAll;
					return;
				}
				else {
					if (!owner.Cursor.Equals(Cursors.Default)) {
						BeforePoint = new Point(e.X, e.Y);
						return;
					}
				}
			}

			// A click on empty space clears the selection.
			SelectedShapeList.Clear();
		}
		public void OnMouseUp(MouseEventArgs e) {
			owner.Cursor = Cursors.Default;
		}
		/// <summary>
		/// 마우스가 좌표를 인식했으면 도형을 이동시키는 메소드
		/// </summary>
		/// <param name="e"></param>
		public void OnMouseMove(MouseEventArgs e) {
			if (SelectedShapeList.Count > 0 && e.Button == MouseButtons.Left) {
				if (owner.Cursor.Equals(Cursors.SizeAll)) {     //마우스 커서가 클릭시
					foreach (ShapeDrawer drawer in SelectedShapeList) {
						// Moves by the delta since the last event, then resets the base point, so
						// steps never add up twice.
						drawer.SetPos(e.X - BeforePoint.X, e.Y - BeforePoint.Y);//화면에서 이동한 좌표만큼 화면 안에 그려진 도형을 이동시킴
					}
					BeforePoint = new Point(e.X, e.Y);
				}
			}
		}
		/// <summary>
		/// shift 여부
		/// </summary>
		/// <param name="e"></param>
		public void OnKeyDown(KeyEventArgs e) {
			if (e.KeyCode == Keys.ShiftKey)
				ShiftIsPressed = true;
		}
		/// <summary>
		/// shift 해제
		/// </summary>
		/// <param name="e"></param>
		public void OnKeyUp(KeyEventArgs e) {
			if (e.KeyCode == Keys.ShiftKey) {
				ShiftIsPressed = false;
			}
		}
 		public void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			GraphicsTarget dt = new GraphicsTarget(g);
			// Unselected shapes are painted first so the selected ones and their red boxes lie on
			// top.
			foreach (ShapeDrawer drawer in shapeList) {//배열 리스트에 들어있는 도형 인터페이스
				if (!SelectedShapeList.Contains(drawer)) {
					drawer.Draw(dt);
				}
			}
			foreach (ShapeDrawer drawer in SelectedShapeList) {
				drawer.Draw(dt);
				using (Pen red = new Pen(System.Drawing.Color.Red))
					g.DrawRectangle(red, drawer.GetDrawArea());
			}
		}
		public bool IsNull() {
			return SelectedShapeList.Count == 0;
		}
		/// <summary>
		/// 선택된 도형을 삭제하는 기능
		/// </summary>
		public void RemoveShape() {
			if (IsNull() == false) {
				// A fresh list replaces the selection before removing, so callers holding the old
				// list keep its contents.
				ArrayList removeList = SelectedShapeList;
				SelectedShapeList = new ArrayList();
				foreach (ShapeDrawer p in removeList)
					shapeList.Remove(p);
			}
		}
	}
}

using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Draw2
{
	/// <summary>
	/// The main window with the user's answers scripted and its messages kept, driven by the same
	/// input events that the window receives.
	/// </summary>
	internal class ScriptedForm : MainForm
	{
		public Queue Answers = new Queue();
		public ArrayList Told = new ArrayList();
		private Bitmap canvas = new Bitmap(800, 600);

		protected override string Ask(string prompt)
		{
			return (string)Answers.Dequeue();
		}

		protected override void Tell(string message)
		{
			Told.Add(message);
		}

		public void Choose(string text, params string[] answers)
		{
			foreach (string a in answers)
				Answers.Enqueue(a);
			foreach (ToolStripMenuItem m in MainMenuStrip.Items)
				foreach (ToolStripItem item in m.DropDownItems)
					if (item.Text.Replace("&", "") == text)
					{
						item.PerformClick();
						return;
					}
			throw new System.ArgumentException(text);
		}

		public void Repaint()
		{
			using (Graphics g = Graphics.FromImage(canvas))
				OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 800, 600)));
		}

		public void MoveTo(int x, int y, MouseButtons button)
		{
			OnMouseMove(new MouseEventArgs(button, 0, x, y, 0));
			Repaint();
		}

		public void ClickAt(int x, int y)
		{
			MoveTo(x, y, MouseButtons.None);
			Press(x, y);
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			Repaint();
		}

		public void Press(int x, int y)
		{
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		// Presses at the first point, moves through the others with the button held, and lets go.
		public void Drag(params int[] xy)
		{
			MoveTo(xy[0], xy[1], MouseButtons.None);
			Press(xy[0], xy[1]);
			for (int i = 2; i < xy.Length; i += 2)
				MoveTo(xy[i], xy[i + 1], MouseButtons.Left);
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, xy[xy.Length - 2], xy[xy.Length - 1], 0));
			Repaint();
		}

		public void Key(Keys key, bool down)
		{
			if (down)
				OnKeyDown(new KeyEventArgs(key));
			else
				OnKeyUp(new KeyEventArgs(key));
		}
	}
}

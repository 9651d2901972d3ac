using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Draw2
{
	public class FileTests
	{
		static int[][] Points(params int[] xy)
		{
			int[][] p = new int[xy.Length / 2][];
			for (int i = 0; i < p.Length; i++)
				p[i] = new int[] { xy[2 * i], xy[2 * i + 1] };
			return p;
		}

		// One shape of every kind that the menus draw, marks on a rectangle and a segment.
		static ScriptedForm EveryKind()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Rectangle");
			f.ClickAt(100, 100); f.ClickAt(300, 100); f.ClickAt(300, 250);
			f.Choose("Segment");
			f.ClickAt(100, 350); f.ClickAt(400, 350);
			foreach (ToolStripMenuItem m in f.MainMenuStrip.Items)
			{
				if (m.Text == "&File" || m.Text == "&Edit")
					continue;
				foreach (ToolStripItem item in m.DropDownItems)
				{
					string tool = item.Text;
					// Predicted division points are a drawing aid that is not saved.
					if (tool.StartsWith("Predicted"))
						continue;
					int[][] clicks = Points(450, 100, 550, 120, 600, 220, 480, 250, 480, 250);
					if (tool == "Right Angle")
						clicks = Points(101, 101, 300, 100, 100, 250, 130, 130);
					else if (tool.StartsWith("Angle") || tool == "Line Bisector")
						clicks = Points(101, 101, 130, 120, 160, 150);
					else if (m.Text == "&Mark")
						clicks = Points(200, 100, 200, 60, 250, 60, 260, 40);
					int count = f.Drawing.Count;
					f.Choose(tool, "5");
					foreach (int[] p in clicks)
					{
						f.ClickAt(p[0], p[1]);
						if (f.Drawing.Count > count)
							break;
					}
					Assert.True(f.Drawing.Count > count, tool);
				}
			}
			return f;
		}

		static ArrayList AllDefs(ShapeDrawerList drawing)
		{
			ArrayList defs = new ArrayList();
			foreach (ShapeDrawer sd in drawing)
				defs.Add(ShapeTests.Defs(sd));
			return defs;
		}

		[Fact]
		public void EveryKindSavedAsSvgOpensAgainAsItWasSaved()
		{
			ScriptedForm f = EveryKind();
			string path = Path.GetTempFileName();
			f.SaveSvg(path);

			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			Assert.Equal("svg", doc.DocumentElement.LocalName);
			// The root holds the drawn area with room to spare for the strokes on its border.
			string[] box = doc.DocumentElement.GetAttribute("viewBox").Split(' ');
			Rectangle area = f.Drawing.GetDrawArea();
			Rectangle root = new Rectangle(int.Parse(box[0]), int.Parse(box[1]), int.Parse(box[2]), int.Parse(box[3]));
			Assert.True(root.X < area.X && root.Y < area.Y && root.Right > area.Right && root.Bottom > area.Bottom, root + " does not hold " + area);
			Assert.Equal(box[2], doc.DocumentElement.GetAttribute("width"));

			ScriptedForm g = new ScriptedForm();
			g.OpenSvg(path);
			g.Repaint();
			Assert.Empty(g.Told);
			Assert.Equal(AllDefs(f.Drawing), AllDefs(g.Drawing));
			File.Delete(path);
		}

		[Fact]
		public void AFileThatIsNotXmlIsRefusedAndNewClearsTheDrawing()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Circle");
			f.ClickAt(200, 200); f.ClickAt(230, 240);
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "<svg><g>");
			f.OpenSvg(path);
			Assert.Single(f.Told);
			Assert.Single(f.Drawing);
			File.Delete(path);

			f.Choose("New");
			Assert.Empty(f.Drawing);
		}
	}
}

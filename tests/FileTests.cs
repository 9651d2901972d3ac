/*
 * Tests that drawings survive a save to SVG and a reopen. EveryKind drives a ScriptedForm through
 * menu choices and clicks until each tool in the menus other than File and Edit has added a shape.
 * The round-trip test saves that drawing, checks the root's viewBox and width, reopens the file in
 * a fresh window and compares each shape's defs element. Attribute reads a coordinate list out of
 * one attribute, and InOrder uses it to check that an arc's path keeps turning one way. Other
 * tests check single shapes' SVG text through ShapeTests.Svg, and that a malformed file is
 * reported without changing the drawing.
 */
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
		/// <summary>
		/// Pairs a flat coordinate list into [x, y] arrays, so Points(1, 2, 3, 4) gives {1,2} and
		/// {3,4}; an odd trailing value is dropped because the length is halved with integer
		/// division.
		/// </summary>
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
					// Default clicks are free points right of the figure, with the last repeated
					// so a tool that ends on a second click at the same spot (as Line Graph does
					// in WindowTests) can finish.
					int[][] clicks = Points(450, 100, 550, 120, 600, 220, 480, 250, 480, 250);
					if (tool == "Right Angle")
						clicks = Points(101, 101, 300, 100, 100, 250, 130, 130);
					else if (tool.StartsWith("Angle") || tool == "Line Bisector")
						clicks = Points(101, 101, 130, 120, 160, 150);
					else if (m.Text == "&Mark")
						clicks = Points(200, 100, 200, 60, 250, 60, 260, 40);
					// Clicks stop as soon as the count grows, because the next shape of the same
					// kind begins at once and a further click would start it.
					int count = f.Drawing.Count;
					// The answer "5" is queued for any tool that prompts for a count.
					f.Choose(tool, "5");
					foreach (int[] p in clicks)
					{
						f.ClickAt(p[0], p[1]);
						if (f.Drawing.Count > count)
							break;
					}
					// The tool's text is the failure message, naming the tool that drew nothing.
					Assert.True(f.Drawing.Count > count, tool);
				}
			}
			return f;
		}

		/// <summary>
		/// Each shape's defs element as XML text in drawing order, so two drawings compare equal
		/// only with the same definitions in the same order.
		/// </summary>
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
			// The width attribute must be the same text as the viewBox width.
			Assert.Equal(box[2], doc.DocumentElement.GetAttribute("width"));

			ScriptedForm g = new ScriptedForm();
			g.OpenSvg(path);
			g.Repaint();
			// No message may be shown while opening or repainting the reopened drawing.
			Assert.Empty(g.Told);
			Assert.Equal(AllDefs(f.Drawing), AllDefs(g.Drawing));
			File.Delete(path);
		}

		/// <summary>
		/// Reads points such as "M10,20 30,40" from the named attribute of the first element with
		/// that tag: a leading M is trimmed, pairs split on single spaces and each pair on its
		/// comma, so the attribute must hold only integer pairs.
		/// </summary>
		static Point[] Attribute(string svg, string element, string name)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(svg);
			ArrayList points = new ArrayList();
			foreach (string xy in ((XmlElement)doc.GetElementsByTagName(element)[0]).GetAttribute(name).TrimStart('M').Split(' '))
				points.Add(new Point(int.Parse(xy.Split(',')[0]), int.Parse(xy.Split(',')[1])));
			return (Point[])points.ToArray(typeof(Point));
		}

		// An arc's saved points go one way round its centre, without turning back.
		static void InOrder(ShapeDrawer arc, Point centre)
		{
			Point[] p = Attribute(ShapeTests.Svg(arc), "path", "d");
			double last = 0;
			for (int i = 1; i < p.Length; i++)
			{
				double step = System.Math.Atan2(p[i].Y - centre.Y, p[i].X - centre.X) - System.Math.Atan2(p[i - 1].Y - centre.Y, p[i - 1].X - centre.X);
				// IEEERemainder brings the change into [-π, π], so crossing the seam of Atan2
				// counts as a small step: from 170° to -170° the raw -340° becomes +20°.
				step = System.Math.IEEERemainder(step, 2 * System.Math.PI);
				// A step whose sign is opposite to the last nonzero step means the path turned
				// back; zero steps from repeated points keep the earlier sign, and the first step
				// cannot fail.
				Assert.False(step * last < 0, p[i - 1] + " to " + p[i] + " turns back");
				if (step != 0)
					last = step;
			}
		}

		[Fact]
		public void TurnedCirclesAndArcsAreSavedAsTheyAreDrawn()
		{
			// Arcs crossing 0 degrees.
			InOrder(new ThreePointArcDrawer(new Point(300, 280), new Point(320, 300), new Point(300, 320), 0), new Point(300, 300));
			InOrder(new FourPointCircleArcDrawer(new Point[] { new Point(300, 300), new Point(320, 300), new Point(300, 280), new Point(300, 320) }, 0, 0, 0), new Point(300, 300));

			CircleInscribedDrawer inscribed = new CircleInscribedDrawer(new Point(200, 200), new Point(200, 150), System.Math.PI / 2);
			// The saved polygon must list the same vertices as the drawn one, in the same order.
			Assert.Equal((Point[])new ArrayList(inscribed.GetDrawPoint()).ToArray(typeof(Point)), Attribute(ShapeTests.Svg(inscribed), "polygon", "points"));

			// An ellipse turned half a turn about (400,300) is saved about (600,400).
			ScriptedForm f = new ScriptedForm();
			f.Choose("Ellipse");
			f.ClickAt(200, 200); f.ClickAt(260, 230);
			f.Choose("Select");
			f.ClickAt(200, 200);
			f.Choose("Point Symmetry...", "400", "300");
			Point[] outline = Attribute(ShapeTests.Svg((ShapeDrawer)f.Drawing[0]), "polygon", "points");
			// The bounding box of the outline, grown from zero-size rectangles at each point.
			Rectangle saved = new Rectangle(outline[0], Size.Empty);
			foreach (Point p in outline)
				saved = Rectangle.Union(saved, new Rectangle(p, Size.Empty));
			// Reflection through (400,300) maps (x,y) to (800-x, 600-y); the ranges allow two
			// pixels either side of a left of 540 and a top of 370.
			Assert.InRange(saved.X, 538, 542);
			Assert.InRange(saved.Y, 368, 372);
		}

		[Fact]
		public void SolidsAreSavedWithTheirHiddenEdgesAsDrawn()
		{
			// AB runs along the depth: the hidden back edge A'C' is dashed.
			TriangularPrismDrawer prism = new TriangularPrismDrawer(new Point(100, 100), new Point(150, 200), new Point(120, 206));
			// The match is on raw text, so it depends on the writer's attribute order as well as
			// the values.
			Assert.Contains("stroke-dasharray=\"4 4\" x1=\"120\" y1=\"140\" x2=\"70\" y2=\"240\"", ShapeTests.Svg(prism));

			// A cylinder whose far centre is its near one has no side lines to speak of.
			CylinderDrawer cylinder = new CylinderDrawer(new Point(200, 300), new Point(260, 320), new Point(200, 300));
			// The check is on the SVG text only: no coordinate in it may begin with this fragment.
			Assert.DoesNotContain("-214748", ShapeTests.Svg(cylinder));
		}

		[Fact]
		public void AFileThatIsNotXmlIsRefusedAndNewClearsTheDrawing()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Circle");
			f.ClickAt(200, 200); f.ClickAt(230, 240);
			string path = Path.GetTempFileName();
			// Unclosed elements make this file malformed XML.
			File.WriteAllText(path, "<svg><g>");
			f.OpenSvg(path);
			// One message is told and the circle drawn before it stays.
			Assert.Single(f.Told);
			Assert.Single(f.Drawing);
			File.Delete(path);

			f.Choose("New");
			Assert.Empty(f.Drawing);
		}
	}
}

/*
 * Tests that drive the main window only through ScriptedForm: menu items chosen by text, queued
 * answers for prompts, and clicks as mouse events each followed by a repaint. WithFigure draws a
 * rectangle and a segment for later marks to attach to. Assertions read f.Drawing, which from the
 * indices used holds the newest shape at index 0, and f.Told, the messages the window showed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Draw2
{
	public class WindowTests
	{
		/// <summary>
		/// Copies the shape's points into an array so they compare with an expected array.
		/// </summary>
		static Point[] Vertices(ShapeDrawer sd)
		{
			return (Point[])new ArrayList(sd.GetDrawPoint()).ToArray(typeof(Point));
		}

		// A rectangle (100,100)-(300,250) and a segment under it, the edges that marks find.
		static ScriptedForm WithFigure()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Rectangle");
			// The third click sets the height; the fourth corner (100,250) is derived.
			f.ClickAt(100, 100); f.ClickAt(300, 100); f.ClickAt(300, 250);
			f.Choose("Segment");
			f.ClickAt(100, 350); f.ClickAt(400, 350);
			return f;
		}

		[Fact]
		public void StartsWithAnEmptyDrawingInSelectMode()
		{
			ScriptedForm f = new ScriptedForm();
			f.Show();
			f.Repaint();
			Assert.True(f.Visible);
			Assert.Empty(f.Drawing);
			Assert.IsType<SelectMode>(f.Mode);
		}

		[Fact]
		public void PolygonsAreDrawnFromClicksAndTypedCounts()
		{
			ScriptedForm f = WithFigure();
			Assert.Equal(new Point[] { new Point(100, 100), new Point(300, 100), new Point(300, 250), new Point(100, 250) }, Vertices((ShapeDrawer)f.Drawing[1]));

			f.Choose("Polygon...", "5");
			foreach (int x in new int[] { 400, 450, 500, 550 })
				f.ClickAt(x, 400 + x % 3);
			Assert.Equal(2, f.Drawing.Count);
			f.ClickAt(480, 500);
			Assert.Equal(5, ((ShapeDrawer)f.Drawing[0]).NumberOfTop());

			// The next shape of the same kind begins at once.
			f.ClickAt(600, 100); f.ClickAt(650, 100); f.ClickAt(650, 150); f.ClickAt(600, 150); f.ClickAt(620, 200);
			Assert.Equal(4, f.Drawing.Count);
		}

		[Fact]
		public void ACountThatDoesNotParseOrIsTooSmallIsRefused()
		{
			ScriptedForm f = WithFigure();
			OperationMode before = f.Mode;
			foreach (string tool in new string[] { "Polygon...", "Regular Polygon...", "Predicted Division Points...", "N Equal Parts..." })
				f.Choose(tool, "five");
			// A polygon needs three vertices at least.
			f.Choose("Polygon...", "2");
			Assert.Same(before, f.Mode);
			Assert.Equal(5, f.Told.Count);
			Assert.Contains("five", (string)f.Told[0]);
		}

		[Fact]
		public void LinesAreDrawnAndALineGraphEndsOnItsLastPointAgain()
		{
			ScriptedForm f = WithFigure();
			Assert.Equal(new Point[] { new Point(100, 350), new Point(400, 350) }, Vertices((ShapeDrawer)f.Drawing[0]));
			Assert.True(((ShapeDrawer)f.Drawing[0]).IsIncluded(250, 350));

			f.Choose("Parallel Line");
			// The first two clicks give the direction (100 across, 50 down); the next two place
			// the new line from (420,500) along it.
			f.ClickAt(400, 400); f.ClickAt(500, 450);
			f.ClickAt(420, 500); f.ClickAt(520, 520);
			Point[] p = Vertices((ShapeDrawer)f.Drawing[0]);
			Assert.Equal(new Point(420, 500), p[0]);
			// The parallel keeps the 2:1 slope of the direction clicks.
			Assert.Equal(2 * (p[1].Y - p[0].Y), p[1].X - p[0].X);

			f.Choose("Line Graph");
			f.ClickAt(100, 500); f.ClickAt(150, 450); f.ClickAt(200, 500);
			Assert.Equal(4, f.Drawing.Count);
			// Clicking the last point again ends the graph and adds it.
			f.ClickAt(200, 500);
			Assert.Equal(5, f.Drawing.Count);
		}

		[Fact]
		public void CirclesAreDrawnFromTheirPoints()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Circle");
			// (230,240) is 30 across and 40 down from the centre, a radius of 50, so the box is
			// (150,150) to (250,250).
			f.ClickAt(200, 200); f.ClickAt(230, 240);
			Assert.Equal(new Rectangle(150, 150, 100, 100), ((ShapeDrawer)f.Drawing[0]).GetDrawArea());

			f.Choose("Three-Point Circle");
			// These points lie on the circle of centre (400,200) and radius 100, so the box is 200
			// wide from x 300, with pixel tolerance.
			f.ClickAt(300, 200); f.ClickAt(400, 100); f.ClickAt(500, 200);
			Rectangle r = ((ShapeDrawer)f.Drawing[0]).GetDrawArea();
			Assert.InRange(r.Width, 198, 202);
			Assert.InRange(r.Left, 298, 301);
		}

		[Fact]
		public void PointsAreDrawnWithOneClickAndTheCentreWithTwo()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("X Point");
			f.ClickAt(50, 60);
			Assert.True(((ShapeDrawer)f.Drawing[0]).IsIncluded(50, 60));
			f.Choose("Center Point");
			f.ClickAt(100, 100); f.ClickAt(200, 140);
			Assert.True(((ShapeDrawer)f.Drawing[0]).IsIncluded(150, 120));
		}

		[Fact]
		public void MarksFindTheEdgesAndCornersAlreadyDrawn()
		{
			ScriptedForm f = WithFigure();
			f.Choose("Double Tick");
			// (200,300) lies between the rectangle and the segment, on no edge, so nothing is
			// added until the click on the top edge.
			f.ClickAt(200, 300);
			Assert.Equal(2, f.Drawing.Count);
			f.ClickAt(200, 100);
			Assert.Equal(3, f.Drawing.Count);

			f.Choose("Angle (Show Value)");
			f.ClickAt(101, 101); f.ClickAt(130, 120); f.ClickAt(160, 150);
			Assert.Contains("<angleValue>90</angleValue>", ShapeTests.Defs((ShapeDrawer)f.Drawing[0]));

			f.Choose("N Equal Parts...", "4");
			// The count of 4 comes from the queued answer and the click falls on the segment.
			f.ClickAt(250, 350);
			Assert.Contains("<equalparts>4</equalparts>", ShapeTests.Defs((ShapeDrawer)f.Drawing[0]));
		}

		[Fact]
		public void ConesKeepWhetherHiddenEdgesAreDashed()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Cone (Hidden Edges Dashed)");
			f.ClickAt(200, 300); f.ClickAt(260, 320); f.ClickAt(210, 100);
			f.Choose("Cone (Hidden Edges Solid)");
			f.ClickAt(400, 300); f.ClickAt(460, 320); f.ClickAt(410, 100);
			// The newest shape is at index 0, so False belongs to the solid cone and True to the
			// dashed one.
			Assert.Contains(">False<", ShapeTests.Defs((ShapeDrawer)f.Drawing[0]));
			Assert.Contains(">True<", ShapeTests.Defs((ShapeDrawer)f.Drawing[1]));
		}
	}
}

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
		static Point[] Vertices(ShapeDrawer sd)
		{
			return (Point[])new ArrayList(sd.GetDrawPoint()).ToArray(typeof(Point));
		}

		// A rectangle (100,100)-(300,250) and a segment under it, the edges that marks find.
		static ScriptedForm WithFigure()
		{
			ScriptedForm f = new ScriptedForm();
			f.Menu("Rectangle");
			f.Click(100, 100); f.Click(300, 100); f.Click(300, 250);
			f.Menu("Segment");
			f.Click(100, 350); f.Click(400, 350);
			return f;
		}

		[Fact]
		public void StartsWithAnEmptyDrawingInSelectMode()
		{
			ScriptedForm f = new ScriptedForm();
			f.Show();
			f.Paint();
			Assert.True(f.Visible);
			Assert.Empty(f.Drawing);
			Assert.IsType<SelectMode>(f.Mode);
		}

		[Fact]
		public void PolygonsAreDrawnFromClicksAndTypedCounts()
		{
			ScriptedForm f = WithFigure();
			Assert.Equal(new Point[] { new Point(100, 100), new Point(300, 100), new Point(300, 250), new Point(100, 250) }, Vertices((ShapeDrawer)f.Drawing[1]));

			f.Menu("Polygon...", "5");
			foreach (int x in new int[] { 400, 450, 500, 550 })
				f.Click(x, 400 + x % 3);
			Assert.Equal(2, f.Drawing.Count);
			f.Click(480, 500);
			Assert.Equal(5, ((ShapeDrawer)f.Drawing[0]).NumberOfTop());

			// The next shape of the same kind begins at once.
			f.Click(600, 100); f.Click(650, 100); f.Click(650, 150); f.Click(600, 150); f.Click(620, 200);
			Assert.Equal(4, f.Drawing.Count);
		}

		[Fact]
		public void ACountThatDoesNotParseIsRefused()
		{
			ScriptedForm f = WithFigure();
			OperationMode before = f.Mode;
			foreach (string tool in new string[] { "Polygon...", "Regular Polygon...", "Predicted Division Points...", "N Equal Parts..." })
				f.Menu(tool, "five");
			Assert.Same(before, f.Mode);
			Assert.Equal(4, f.Told.Count);
			Assert.Contains("five", (string)f.Told[0]);
		}

		[Fact]
		public void LinesAreDrawnAndALineGraphEndsOnItsLastPointAgain()
		{
			ScriptedForm f = WithFigure();
			Assert.Equal(new Point[] { new Point(100, 350), new Point(400, 350) }, Vertices((ShapeDrawer)f.Drawing[0]));

			f.Menu("Parallel Line");
			f.Click(400, 400); f.Click(500, 450);
			f.Click(420, 500); f.Click(520, 520);
			Point[] p = Vertices((ShapeDrawer)f.Drawing[0]);
			Assert.Equal(new Point(420, 500), p[0]);
			Assert.Equal(2 * (p[1].Y - p[0].Y), p[1].X - p[0].X);

			f.Menu("Line Graph");
			f.Click(100, 500); f.Click(150, 450); f.Click(200, 500);
			Assert.Equal(4, f.Drawing.Count);
			f.Click(200, 500);
			Assert.Equal(5, f.Drawing.Count);
		}

		[Fact]
		public void CirclesAreDrawnFromTheirPoints()
		{
			ScriptedForm f = new ScriptedForm();
			f.Menu("Circle");
			f.Click(200, 200); f.Click(230, 240);
			Assert.Equal(new Rectangle(150, 150, 100, 100), ((ShapeDrawer)f.Drawing[0]).GetDrawArea());

			f.Menu("Three-Point Circle");
			f.Click(300, 200); f.Click(400, 100); f.Click(500, 200);
			Rectangle r = ((ShapeDrawer)f.Drawing[0]).GetDrawArea();
			Assert.InRange(r.Width, 198, 202);
			Assert.InRange(r.Left, 298, 301);
		}

		[Fact]
		public void PointsAreDrawnWithOneClickAndTheCentreWithTwo()
		{
			ScriptedForm f = new ScriptedForm();
			f.Menu("X Point");
			f.Click(50, 60);
			Assert.True(((ShapeDrawer)f.Drawing[0]).IsIncluded(50, 60));
			f.Menu("Center Point");
			f.Click(100, 100); f.Click(200, 140);
			Assert.True(((ShapeDrawer)f.Drawing[0]).IsIncluded(150, 120));
		}

		[Fact]
		public void MarksFindTheEdgesAndCornersAlreadyDrawn()
		{
			ScriptedForm f = WithFigure();
			f.Menu("Double Tick");
			f.Click(200, 300);
			Assert.Equal(2, f.Drawing.Count);
			f.Click(200, 100);
			Assert.Equal(3, f.Drawing.Count);

			f.Menu("Angle (Show Value)");
			f.Click(101, 101); f.Click(130, 120); f.Click(160, 150);
			Assert.Contains("<angleValue>90</angleValue>", ShapeTests.Defs((ShapeDrawer)f.Drawing[0]));

			f.Menu("N Equal Parts...", "4");
			f.Click(250, 350);
			Assert.Contains("<equalparts>4</equalparts>", ShapeTests.Defs((ShapeDrawer)f.Drawing[0]));
		}

		[Fact]
		public void ConesKeepWhetherHiddenEdgesAreDashed()
		{
			ScriptedForm f = new ScriptedForm();
			f.Menu("Cone (Hidden Edges Dashed)");
			f.Click(200, 300); f.Click(260, 320); f.Click(210, 100);
			f.Menu("Cone (Hidden Edges Solid)");
			f.Click(400, 300); f.Click(460, 320); f.Click(410, 100);
			Assert.Contains(">False<", ShapeTests.Defs((ShapeDrawer)f.Drawing[0]));
			Assert.Contains(">True<", ShapeTests.Defs((ShapeDrawer)f.Drawing[1]));
		}
	}
}

/*
 * Runs the editor end to end through ScriptedForm, a MainForm whose tests call Choose with a menu
 * label and the answers to its prompts, then ClickAt, Drag, Key and Repaint. The shared sketches
 * put a rectangle and a circle in the drawing, and the asserts check shapes by the centres of
 * their draw areas, by their vertices, or by their indices in the drawing. The tests cover
 * selection, dragging, rotation, scaling, grouping, stacking order, point symmetry and a save and
 * reopen. Expected places are worked out by hand from the clicks, such as a half turn sending p to
 * 2c − p.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Draw2
{
	public class EditTests
	{
		/// <summary>
		/// Halves are integer halves: an area at (99,99), 202 by 152, gives (200,175).
		/// </summary>
		static Point Centre(object shape)
		{
			Rectangle r = ((ShapeDrawer)shape).GetDrawArea();
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		// Within two pixels: areas are grown by a pixel and turned points are truncated.
		static void Near(Point expected, object shape)
		{
			Point c = Centre(shape);
			Assert.True(System.Math.Abs(c.X - expected.X) <= 2 && System.Math.Abs(c.Y - expected.Y) <= 2, c + " is not near " + expected);
		}

		static void OnPlaces(Point[] expected, ShapeDrawer shape)
		{
			// The drawn points are copied into a Point[] and compared to the expected ones in
			// order, within one pixel.
			Point[] drawn = (Point[])new ArrayList(shape.GetDrawPoint()).ToArray(typeof(Point));
			Assert.Equal(expected.Length, drawn.Length);
			for (int i = 0; i < drawn.Length; i++)
				Assert.True(System.Math.Abs(drawn[i].X - expected[i].X) <= 1 && System.Math.Abs(drawn[i].Y - expected[i].Y) <= 1, drawn[i] + " is not on " + expected[i]);
		}

		static ArrayList Selected(ScriptedForm f)
		{
			// The cast fails the test when the form is not in select mode.
			return ((SelectMode)f.Mode).GetSelectedShapeList();
		}

		// A rectangle (100,100)-(300,250) behind a circle round (450,300), in select mode.
		static ScriptedForm Drawn()
		{
			// Newest shapes go to index 0, so afterwards Drawing[0] is the circle and Drawing[1]
			// the rectangle. The circle's second click sets a radius of 40, so its area is 80
			// wide.
			ScriptedForm f = new ScriptedForm();
			f.Choose("Rectangle");
			f.ClickAt(100, 100); f.ClickAt(300, 100); f.ClickAt(300, 250);
			f.Choose("Circle");
			f.ClickAt(450, 300); f.ClickAt(490, 300);
			f.Choose("Select");
			return f;
		}

		[Fact]
		public void ClickSelectsShiftClickTogglesDragMovesAndDeleteRemoves()
		{
			ScriptedForm f = Drawn();
			object rectangle = f.Drawing[1], circle = f.Drawing[0];
			f.ClickAt(150, 150);
			Assert.Equal(new object[] { rectangle }, Selected(f).ToArray());
			// A drag from (150,150) to (170,160) moves the centre (200,175) by (20,10), to
			// (220,185).
			f.Drag(150, 150, 160, 155, 170, 160);
			Near(new Point(220, 185), rectangle);

			f.Key(Keys.ShiftKey, true);
			f.ClickAt(450, 300);
			// The shift-click at the rectangle's moved place takes it off again, which leaves only
			// the circle.
			f.ClickAt(170, 160);
			f.Key(Keys.ShiftKey, false);
			Assert.Equal(new object[] { circle }, Selected(f).ToArray());
			f.ClickAt(10, 500);
			Assert.Empty(Selected(f));

			f.ClickAt(450, 300);
			f.Key(Keys.Delete, true);
			Assert.Equal(new object[] { rectangle }, f.Drawing.ToArray());
		}

		[Fact]
		public void DraggingInRotateModeTurnsTheShape()
		{
			ScriptedForm f = Drawn();
			ShapeDrawer rectangle = (ShapeDrawer)f.Drawing[1];
			f.Choose("Rotate");
			f.Drag(200, 175, 200, 275);
			Rectangle r = rectangle.GetDrawArea();
			// A quarter turn about its centre, (199,174) in the box grown by a pixel: 200 wide by 150
			// high becomes 150 wide by 200 high.
			Assert.InRange(r.Width, 149, 153);
			Assert.InRange(r.Height, 199, 203);
			Near(new Point(199, 174), rectangle);
		}

		[Fact]
		public void ScaleTakesATypedFactorAndRefusesOneThatDoesNotParse()
		{
			ScriptedForm f = Drawn();
			object rectangle = f.Drawing[1];
			f.ClickAt(150, 150);
			f.Choose("Scale...", "2");
			f.Repaint();
			// Scaled by 2, the 200 by 150 rectangle spans 400 by 300 plus the grown border.
			Assert.Equal(new Rectangle(199, 199, 401, 301), ((ShapeDrawer)rectangle).GetDrawArea());
			f.Choose("Scale...", "twice");
			f.Repaint();
			Assert.Equal(new Rectangle(199, 199, 401, 301), ((ShapeDrawer)rectangle).GetDrawArea());
			// The refused "twice" changes nothing and adds one message.
			Assert.Single(f.Told);
		}

		[Fact]
		public void AGroupMovesTurnsAndScalesAsOneAndUngroupsInItsPlace()
		{
			ScriptedForm f = Drawn();
			f.Choose("Rectangle");
			f.ClickAt(600, 500); f.ClickAt(650, 500); f.ClickAt(650, 550);
			f.Choose("Select");
			// The third rectangle sits at index 0, so the circle is at 1 and the first rectangle
			// at 2. The group takes the circle's slot, index 1.
			object rectangle = f.Drawing[2], circle = f.Drawing[1];
			f.ClickAt(150, 150);
			f.Key(Keys.ShiftKey, true);
			f.ClickAt(450, 300);
			f.Key(Keys.ShiftKey, false);
			f.Choose("Group");
			Assert.Equal(2, f.Drawing.Count);
			ShapeGroup group = Assert.IsType<ShapeGroup>(f.Drawing[1]);

			// Both members move by (10,10): the rectangle (200,175) goes to (210,185) and the
			// circle (450,300) to (460,310).
			f.Drag(450, 300, 460, 310);
			Near(new Point(210, 185), rectangle);
			Near(new Point(460, 310), circle);

			// Half a turn about the group's centre, (304,229).
			f.Choose("Rotate");
			f.Drag(300, 300, 280, 300);
			f.Choose("Select");
			// 2·(304,229) − (460,310) = (148,148), and 2·(304,229) − (210,185) = (398,273).
			Near(new Point(148, 148), circle);
			Near(new Point(398, 273), rectangle);

			f.ClickAt(Centre(group).X, Centre(group).Y);
			f.Choose("Ungroup");
			// The members come back at the group's index, in their drawing order.
			Assert.Equal(new object[] { circle, rectangle }, f.Drawing.GetRange(1, 2).ToArray());
			f.Choose("Scale...", "0.5");
			f.Repaint();
			// Halving (398,273) gives (199,136), so the scale works about the origin, as the
			// factor-2 test also shows.
			Near(new Point(199, 136), rectangle);
		}

		[Fact]
		public void GroupingAgainAfterATurnLeavesTheShapesWhereTheyAre()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Ellipse");
			f.ClickAt(200, 200); f.ClickAt(260, 230);
			f.Choose("Circle");
			f.ClickAt(400, 300); f.ClickAt(420, 300);
			f.Choose("Select");
			object ellipse = f.Drawing[1];
			f.ClickAt(200, 200);
			f.Key(Keys.ShiftKey, true);
			f.ClickAt(400, 300);
			f.Key(Keys.ShiftKey, false);
			f.Choose("Group");
			f.Choose("Rotate");
			f.Drag(300, 250, 280, 250);
			f.Choose("Select");
			Near(new Point(360, 290), ellipse);
			Rectangle group = ((ShapeDrawer)f.Drawing[0]).GetDrawArea();
			f.ClickAt(group.X + 5, group.Y + 5);
			f.Choose("Ungroup");
			f.Repaint();
			f.Choose("Group");
			f.Repaint();
			// Grouping the shapes again after the ungroup leaves the ellipse where it was, so the
			// half turn is applied only once.
			Near(new Point(360, 290), ellipse);
		}

		[Fact]
		public void TheSelectionMovesThroughTheStackingOrder()
		{
			// After the third circle the order is new circle, circle, rectangle, so the rectangle
			// starts at index 2. Forward lowers its index and Backward raises it.
			ScriptedForm f = Drawn();
			f.Choose("Circle");
			f.ClickAt(600, 100); f.ClickAt(620, 100);
			f.Choose("Select");
			object rectangle = f.Drawing[2];
			f.ClickAt(150, 150);
			f.Choose("To Foreground");
			Assert.Equal(0, f.Drawing.IndexOf(rectangle));
			f.Choose("Backward");
			Assert.Equal(1, f.Drawing.IndexOf(rectangle));
			f.Choose("To Background");
			Assert.Equal(2, f.Drawing.IndexOf(rectangle));
			f.Choose("Forward");
			Assert.Equal(1, f.Drawing.IndexOf(rectangle));
		}

		[Fact]
		public void PointSymmetryTurnsTheSelectionHalfATurnAboutATypedCentre()
		{
			ScriptedForm f = Drawn();
			object rectangle = f.Drawing[1], circle = f.Drawing[0];
			// Nothing is selected yet, and "x" fails to parse: one message, and the mode stays
			// SelectMode.
			f.Choose("Point Symmetry...", "x", "300");
			Assert.IsType<SelectMode>(f.Mode);
			Assert.Single(f.Told);

			f.ClickAt(150, 150);
			f.Key(Keys.ShiftKey, true);
			f.ClickAt(450, 300);
			f.Key(Keys.ShiftKey, false);
			f.Choose("Point Symmetry...", "400", "300");
			Assert.IsType<PointSymmetryMode>(f.Mode);
			f.Repaint();
			// About (400,300) the rectangle centre (200,175) goes to (600,425) and the circle
			// (450,300) to (350,300).
			Near(new Point(600, 425), rectangle);
			Near(new Point(350, 300), circle);

			// Saved while the mode is still on, the drawing reopens on the mirror places.
			string path = System.IO.Path.GetTempFileName();
			// Saved while PointSymmetryMode is still on; the fresh form reads the shapes back in
			// the same order.
			f.SaveSvg(path);
			ScriptedForm g = new ScriptedForm();
			g.OpenSvg(path);
			System.IO.File.Delete(path);
			g.Repaint();
			Near(new Point(600, 425), g.Drawing[1]);
			Near(new Point(350, 300), g.Drawing[0]);

			// Afterwards the shapes keep their size and move the way they are dragged.
			f.Choose("Select");
			f.Drag(350, 300, 370, 310);
			Near(new Point(370, 310), circle);
			// 80 is the circle's width from before, so the half turn left its size as it was.
			Assert.Equal(80, ((ShapeDrawer)circle).GetDrawArea().Width);
		}
	

		[Fact]
		public void PointSymmetryPutsALineGraphAndAPointOnTheirMirrorPlaces()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Line Graph");
			f.ClickAt(100, 100); f.ClickAt(180, 140); f.ClickAt(140, 200); f.ClickAt(140, 200);
			f.Choose("Center Point");
			f.ClickAt(80, 380); f.ClickAt(120, 420);
			f.Choose("Select");
			ShapeDrawer graph = (ShapeDrawer)f.Drawing[1], point = (ShapeDrawer)f.Drawing[0];
			f.ClickAt(150, 150);
			f.Key(Keys.ShiftKey, true);
			f.ClickAt(100, 400);
			f.Key(Keys.ShiftKey, false);
			f.Choose("Point Symmetry...", "400", "300");
			f.Repaint();
			// Each vertex v goes to (800,600) − v, so (100,100), (180,140) and (140,200) become
			// these. The centre point's midpoint (100,400) likewise goes to (700,200).
			Point[] mirror = { new Point(700, 500), new Point(620, 460), new Point(660, 400) };
			OnPlaces(mirror, graph);
			Near(new Point(700, 200), point);

			// Leaving the mode bakes the turn in, and the centre point is saved where it stands.
			f.Choose("Select");
			OnPlaces(mirror, graph);
			Near(new Point(700, 200), ShapeTests.SaveAndLoad(point));
		}

		[Fact]
		public void AFourPointCircleArcTurnsWithItsGroupAndStaysThereUngrouped()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Four-Point Circle Arc");
			f.ClickAt(500, 170); f.ClickAt(540, 170); f.ClickAt(540, 170); f.ClickAt(500, 210);
			f.Choose("Black Point");
			f.ClickAt(300, 170);
			f.Choose("Select");
			ShapeDrawer arc = (ShapeDrawer)f.Drawing[1];
			f.ClickAt(500, 170);
			f.Key(Keys.ShiftKey, true);
			f.ClickAt(300, 170);
			f.Key(Keys.ShiftKey, false);
			f.Choose("Group");

			// Half a turn about the group's centre, (419,170).
			f.Choose("Rotate");
			f.Drag(400, 170, 380, 170);
			// The half turn about (419,170) sends the arc's area centre, (500,170), to 2·419 − 500
			// = 338.
			Near(new Point(338, 170), arc);
			f.Choose("Select");
			f.ClickAt(419, 170);
			f.Choose("Ungroup");
			f.Repaint();
			Near(new Point(338, 170), arc);
			Assert.Equal(80, arc.GetDrawArea().Width);
			// The quarter below and right of the centre now lies above and left of it.
			foreach (Point p in ((FourPointCircleArcDrawer)arc).getArcPoints(40, 40))
				Assert.True(p.X <= 340 && p.Y <= 172, p + " is not on the mirrored quarter");
		}
	}
}

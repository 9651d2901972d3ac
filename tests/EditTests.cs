using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Draw2
{
	public class EditTests
	{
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

		static ArrayList Selected(ScriptedForm f)
		{
			return ((SelectMode)f.Mode).GetSelectedShapeList();
		}

		// A rectangle (100,100)-(300,250) behind a circle round (450,300), in select mode.
		static ScriptedForm Drawn()
		{
			ScriptedForm f = new ScriptedForm();
			f.Menu("Rectangle");
			f.Click(100, 100); f.Click(300, 100); f.Click(300, 250);
			f.Menu("Circle");
			f.Click(450, 300); f.Click(490, 300);
			f.Menu("Select");
			return f;
		}

		[Fact]
		public void ClickSelectsShiftClickTogglesDragMovesAndDeleteRemoves()
		{
			ScriptedForm f = Drawn();
			object rectangle = f.Drawing[1], circle = f.Drawing[0];
			f.Click(150, 150);
			Assert.Equal(new object[] { rectangle }, Selected(f).ToArray());
			f.Drag(150, 150, 160, 155, 170, 160);
			Near(new Point(220, 185), rectangle);

			f.Key(Keys.ShiftKey, true);
			f.Click(450, 300);
			f.Click(170, 160);
			f.Key(Keys.ShiftKey, false);
			Assert.Equal(new object[] { circle }, Selected(f).ToArray());
			f.Click(10, 500);
			Assert.Empty(Selected(f));

			f.Click(450, 300);
			f.Key(Keys.Delete, true);
			Assert.Equal(new object[] { rectangle }, f.Drawing.ToArray());
		}

		[Fact]
		public void DraggingInRotateModeTurnsTheShape()
		{
			ScriptedForm f = Drawn();
			ShapeDrawer rectangle = (ShapeDrawer)f.Drawing[1];
			f.Menu("Rotate");
			f.Drag(200, 175, 200, 275);
			Rectangle r = rectangle.GetDrawArea();
			// A quarter turn about its centre: 200 wide by 150 high becomes 150 wide by 200 high.
			Assert.InRange(r.Width, 149, 153);
			Assert.InRange(r.Height, 199, 203);
			Near(new Point(200, 175), rectangle);
		}

		[Fact]
		public void ScaleTakesATypedFactorAndRefusesOneThatDoesNotParse()
		{
			ScriptedForm f = Drawn();
			object rectangle = f.Drawing[1];
			f.Click(150, 150);
			f.Menu("Scale...", "2");
			f.Paint();
			Assert.Equal(new Rectangle(199, 199, 401, 301), ((ShapeDrawer)rectangle).GetDrawArea());
			f.Menu("Scale...", "twice");
			f.Paint();
			Assert.Equal(new Rectangle(199, 199, 401, 301), ((ShapeDrawer)rectangle).GetDrawArea());
			Assert.Single(f.Told);
		}

		[Fact]
		public void AGroupMovesTurnsAndScalesAsOneAndUngroupsInItsPlace()
		{
			ScriptedForm f = Drawn();
			f.Menu("Rectangle");
			f.Click(600, 500); f.Click(650, 500); f.Click(650, 550);
			f.Menu("Select");
			object rectangle = f.Drawing[2], circle = f.Drawing[1];
			f.Click(150, 150);
			f.Key(Keys.ShiftKey, true);
			f.Click(450, 300);
			f.Key(Keys.ShiftKey, false);
			f.Menu("Group");
			Assert.Equal(2, f.Drawing.Count);
			ShapeGroup group = Assert.IsType<ShapeGroup>(f.Drawing[1]);

			f.Drag(450, 300, 460, 310);
			Near(new Point(210, 185), rectangle);
			Near(new Point(460, 310), circle);

			// Half a turn about the group's centre, (304,229).
			f.Menu("Rotate");
			f.Drag(300, 300, 280, 300);
			f.Menu("Select");
			Near(new Point(148, 148), circle);
			Near(new Point(398, 273), rectangle);

			f.Click(Centre(group).X, Centre(group).Y);
			f.Menu("Ungroup");
			Assert.Equal(new object[] { circle, rectangle }, f.Drawing.GetRange(1, 2).ToArray());
			f.Menu("Scale...", "0.5");
			f.Paint();
			Near(new Point(199, 136), rectangle);
		}

		[Fact]
		public void TheSelectionMovesThroughTheStackingOrder()
		{
			ScriptedForm f = Drawn();
			f.Menu("Circle");
			f.Click(600, 100); f.Click(620, 100);
			f.Menu("Select");
			object rectangle = f.Drawing[2];
			f.Click(150, 150);
			f.Menu("To Foreground");
			Assert.Equal(0, f.Drawing.IndexOf(rectangle));
			f.Menu("Backward");
			Assert.Equal(1, f.Drawing.IndexOf(rectangle));
			f.Menu("To Background");
			Assert.Equal(2, f.Drawing.IndexOf(rectangle));
			f.Menu("Forward");
			Assert.Equal(1, f.Drawing.IndexOf(rectangle));
		}

		[Fact]
		public void PointSymmetryTurnsTheSelectionHalfATurnAboutATypedCentre()
		{
			ScriptedForm f = Drawn();
			object rectangle = f.Drawing[1], circle = f.Drawing[0];
			f.Menu("Point Symmetry...", "x", "300");
			Assert.IsType<SelectMode>(f.Mode);
			Assert.Single(f.Told);

			f.Click(150, 150);
			f.Key(Keys.ShiftKey, true);
			f.Click(450, 300);
			f.Key(Keys.ShiftKey, false);
			f.Menu("Point Symmetry...", "400", "300");
			Assert.IsType<PointSymmetryMode>(f.Mode);
			f.Paint();
			Near(new Point(600, 425), rectangle);
			Near(new Point(350, 300), circle);

			// Afterwards the shapes keep their size and move the way they are dragged.
			f.Menu("Select");
			f.Drag(350, 300, 370, 310);
			Near(new Point(370, 310), circle);
			Assert.Equal(80, ((ShapeDrawer)circle).GetDrawArea().Width);
		}
	}
}

/*
 * Unit tests that build shapes directly, feed them points as the window does, and check
 * completion, hit testing, draw area and the SVG round trip. Svg writes one shape inside an svg
 * element with the shape's own SVGDraw; Defs takes the first defs element of that text as the
 * shape's comparable state; SaveAndLoad parses the same text and rebuilds a shape from its first
 * type element. Click passes the point through ModifyPoint before NextPoint, so snapping applies
 * as for a real click. Square supplies a one-polygon list of existing shapes on which marks find
 * edges and corners.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using Xunit;

namespace Draw2
{
	public class ShapeTests
	{
		// Writes one shape as the SVG file does, and reads it back through its type element.
		internal static ShapeDrawer SaveAndLoad(ShapeDrawer shape)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Svg(shape));
			// Only the first type element is read, so this suits documents holding one shape.
			return new XmlNodeReader().LoadShapeDrawer(doc.GetElementsByTagName("type")[0]);
		}

		internal static string Svg(ShapeDrawer shape)
		{
			StringWriter sw = new StringWriter();
			XmlWriter w = XmlWriter.Create(sw);
			w.WriteStartElement("svg");
			shape.SVGDraw(w);
			w.WriteEndElement();
			// Closing flushes the writer; reading the StringWriter before it could return
			// incomplete text.
			w.Close();
			return sw.ToString();
		}

		internal static string Defs(ShapeDrawer shape)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Svg(shape));
			// OuterXml makes comparisons between shapes exact text matches.
			return doc.GetElementsByTagName("defs")[0].OuterXml;
		}

		internal static void Click(ShapeDrawer d, int x, int y)
		{
			// ModifyPoint may move the click, and NextPoint receives the moved point.
			Point p = d.ModifyPoint(x, y);
			d.NextPoint(p.X, p.Y);
		}

		internal static ArrayList Square()
		{
			ArrayList list = new ArrayList();
			// Corners of a 100-pixel square listed in turn around it, starting top left.
			list.Add(new PolygonDrawer(4, 0, new Point[] { new Point(100, 100), new Point(200, 100), new Point(200, 200), new Point(100, 200) }));
			return list;
		}

		[Fact]
		public void SingleTickFindsAnEdgeAndComesBack()
		{
			SingleLineInfoDrawer d = new SingleLineInfoDrawer(Square());
			// A click inside the square is on no edge and does not complete the tick.
			Click(d, 150, 150);
			Assert.False(d.HasCompleted());
			Click(d, 150, 100);
			Assert.True(d.HasCompleted());
			GraphicsTarget t = new GraphicsTarget(Graphics.FromImage(new Bitmap(300, 300)));
			d.Draw(t);
			d.Draw(t);
			// One tick across the top edge at x=150, however often it is drawn.
			Assert.Equal(new Rectangle(150, 97, 0, 6), d.GetDrawArea());
			// The first and last index are equal only when at most one line element is written.
			Assert.Equal(Svg(d).IndexOf("<line"), Svg(d).LastIndexOf("<line"));
			// Moved, the tick goes along before the next paint.
			d.SetPos(10, 0);
			Assert.Equal(new Rectangle(160, 97, 0, 6), d.GetDrawArea());
			ShapeDrawer back = SaveAndLoad(d);
			Assert.IsType<SingleLineInfoDrawer>(back);
			Assert.Equal(Defs(d), Defs(back));
		}

		[Fact]
		public void AnArrowPointsAcrossTheSeamMovesWholeAndHasNoHeadOnItsMark()
		{
			ScriptedForm f = new ScriptedForm();
			f.Choose("Segment");
			// The segment is drawn right to left.
			f.ClickAt(300, 100); f.ClickAt(100, 100);
			f.Choose("Arrow Mark");
			f.ClickAt(200, 100); f.ClickAt(150, 99);
			ShapeDrawer arrow = (ShapeDrawer)f.Drawing[0];
			Assert.Equal(new Rectangle(150, 92, 8, 16), arrow.GetDrawArea());
			f.Choose("Select");
			// Dragging from a point of the arrow down by 50 moves its area from y 92 to 142 with
			// the same size, so the arrow moved whole.
			f.Drag(152, 100, 152, 150);
			Assert.Equal(new Rectangle(150, 142, 8, 16), arrow.GetDrawArea());

			ArrowLineInfoDrawer onMark = new ArrowLineInfoDrawer(new Point(300, 100), new Point(100, 100), new Point(200, 100), new Point(200, 100));
			// With both mark points at (200,100) the area shrinks to that point, with no head
			// drawn around it.
			Assert.Equal(new Rectangle(200, 100, 0, 0), onMark.GetDrawArea());
		}

		[Fact]
		public void ABisectorSnapsBetweenTheArmsAroundTheCursorAndIsHitWhenLevel()
		{
			LineBisectDrawer d = new LineBisectDrawer(Square());
			Click(d, 100, 100);
			// Both arms (0 and 90 degrees) lie below the cursor's 207 degrees: the bisector is 225.
			Point p = d.ModifyPoint(80, 90);
			Assert.True(p.X < 100 && p.Y < 100, p.ToString());

			ArrayList wedge = new ArrayList();
			// The arms from (100,100) to (200,50) and (200,150) mirror about y = 100, so the
			// bisector runs level from the corner.
			wedge.Add(new PolygonDrawer(3, 0, new Point[] { new Point(100, 100), new Point(200, 50), new Point(200, 150) }));
			d = new LineBisectDrawer(wedge);
			Click(d, 100, 100);
			Click(d, 150, 100);
			Assert.True(d.HasCompleted());
			// (125,100) lies on that level bisector.
			Assert.True(d.IsIncluded(125, 100));
		}

		[Fact]
		public void ARightAngleMarkOnATiltedPixelCornerIsSaved()
		{
			// The corner at (100,100) is 90.4 degrees, as whole pixels give it; the mark shows 90.3.
			ArrayList list = new ArrayList();
			list.Add(new PolygonDrawer(4, 0, new Point[] { new Point(100, 100), new Point(200, 130), new Point(169, 231), new Point(69, 201) }));
			RightAngleInfoDrawer d = new RightAngleInfoDrawer(list);
			// The corner, its two neighbouring corners, then a point inside.
			Click(d, 100, 100); Click(d, 200, 130); Click(d, 69, 201); Click(d, 145, 150);
			Assert.True(d.HasCompleted());
			Assert.IsType<RightAngleInfoDrawer>(SaveAndLoad(d));
		}

		[Fact]
		public void HiddenAngleTakesTwoClicksAndComesBack()
		{
			HideAngleInfoDrawer d = new HideAngleInfoDrawer(Square());
			Click(d, 101, 101);
			// The corner and a point inside are enough; the angle value is kept in defs while the
			// loaded shape writes no text.
			Click(d, 130, 120);
			Assert.True(d.HasCompleted());
			Assert.Contains("<angleValue>90</angleValue>", Defs(d));
			ShapeDrawer back = SaveAndLoad(d);
			Assert.IsType<HideAngleInfoDrawer>(back);
			Assert.Equal(Defs(d), Defs(back));
			Assert.DoesNotContain("<text", Svg(back));
		}

		[Fact]
		public void BlackPointAndCenterPointComeBack()
		{
			BlackPointDrawer b = new BlackPointDrawer();
			Click(b, 30, 40);
			Assert.True(b.HasCompleted());
			ShapeDrawer back = SaveAndLoad(b);
			Assert.IsType<BlackPointDrawer>(back);
			Assert.Equal(Defs(b), Defs(back));

			CenterPointDrawer c = new CenterPointDrawer();
			Click(c, 10, 10);
			Assert.False(c.HasCompleted());
			Click(c, 50, 30);
			Assert.True(c.HasCompleted());
			// (30,20) is the midpoint of (10,10) and (50,30).
			Assert.True(c.IsIncluded(30, 20));
			back = SaveAndLoad(c);
			Assert.IsType<CenterPointDrawer>(back);
			Assert.Equal(Defs(c), Defs(back));
			Assert.True(back.IsIncluded(30, 20));
		}

		[Fact]
		public void RegularPolygonFromTwoClicksHasEqualSidesAndComesBack()
		{
			RegularPolygonDrawer d = new RegularPolygonDrawer(6);
			Click(d, 100, 100);
			Assert.False(d.HasCompleted());
			// Two clicks 40 pixels apart fix one side of length 40.
			Click(d, 140, 100);
			Assert.True(d.HasCompleted());
			Point[] p = (Point[])new ArrayList(d.GetDrawPoint()).ToArray(typeof(Point));
			Assert.Equal(6, p.Length);
			for (int i = 0; i < 6; i++)
			{
				// The index wraps with % 6 so the closing side from the last vertex to the first
				// is checked too; 39 to 41 allows for whole-pixel vertices.
				Point a = p[i], b = p[(i + 1) % 6];
				Assert.InRange(System.Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)), 39, 41);
			}
			ShapeDrawer back = SaveAndLoad(d);
			Assert.IsType<RegularPolygonDrawer>(back);
			Assert.Equal(Defs(d), Defs(back));
		}
	}
}

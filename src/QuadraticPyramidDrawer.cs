/*
 * Renders a pyramid on a rectangular base from three points: the first two span the base rectangle
 * through GetRectanglePoint and the third is the apex. Draw places the apex in one of nine zones
 * around the base by comparing it with corners 0 and 2. From that zone it draws each of the eight
 * edges either solid or dashed. While the shape is still being placed, it previews the base or the
 * whole pyramid using the inherited counter and currentPoint. SVGDraw makes the same zone choice
 * to write eight SVG line elements after a defs block that holds the three raw points. GetDrawArea
 * and GetDrawPoint derive a bounding box and a ten-point sequence from the same corners and apex,
 * and NumberOfTop reports that count of ten.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;


using Microsoft.VisualBasic;
namespace Draw2
{
	/// <summary>
	/// Drawer for a pyramid whose base is the rectangle spanned by points[0] and points[1] and
	/// whose apex is points[2]. The points array, counter, currentPoint and HasCompleted are not
	/// declared here and come from ThreeDimensionDrawer.
	/// </summary>
	class QuadraticPyramidDrawer : ThreeDimensionDrawer
	{

		/// <summary>
		/// Parameterless constructor that leaves every point at the base class's defaults;
		/// NewShapeDrawer uses it to produce a blank drawer of this kind.
		/// </summary>
		public QuadraticPyramidDrawer()
		{
		}

		/// <summary>
		/// Builds the shape directly from two base-spanning points and an apex by handing all three
		/// to the base constructor; this class adds no state of its own.
		/// </summary>
		public QuadraticPyramidDrawer(Point p1, Point p2, Point p3) : base (p1, p2, p3)
		{
		}

		/// <summary>
		/// Returns a fresh, empty instance rather than a copy, so no points, counter or current
		/// position carry over from this object.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer()
		{
			return new QuadraticPyramidDrawer();
		}

		/// <summary>
		/// Draws either the finished pyramid or, while points are still being placed, a preview.
		/// For the finished shape, the apex's position relative to the base decides which of the
		/// eight edges go through DrawBrokenLine instead of DrawLine. The preview stages use
		/// currentPoint for whichever point has not been fixed yet.
		/// </summary>
		public override void Draw(DrawTarget dt)
		{
			    // Holds the four base corners returned by GetRectanglePoint; the name shadows the
			    // System.Drawing type only inside this method.
			    Point[] Rectangle;
			    
			    // Once HasCompleted is true, the stored apex points[2] is used; otherwise the
			    // inherited counter selects a preview stage further down.
			    if (HasCompleted())
			    {
			    
				// Corners are recomputed from the first two points on every call rather than
				// cached, so the drawing always reflects the current values of points[0] and
				// points[1].
				Rectangle = GetRectanglePoint(points[0], points[1]);
				
				// The apex X is tested against Rectangle[0].X and Rectangle[2].X to pick a left,
				// middle or right column. The middle column includes both bounds. Example with
				// Rectangle[0]=(10,20) and Rectangle[2]=(50,60): X 9 is left, X 10 and X 50 are
				// middle, and X 51 is right.
				if (points[2].X < Rectangle[0].X)
				{
				    // In the left column, Y below Rectangle[0].Y is the top row and Y below
				    // Rectangle[2].Y is the middle row; both tests are strict. With the example
				    // corners, an apex at (5,60) therefore falls into the bottom branch, whereas
				    // the middle column's inclusive test would place Y 60 in the middle row.
				    if (points[2].Y < Rectangle[0].Y)
				    { // 左 上

					// Top-left zone: the apex edge to Rectangle[0] and both base edges meeting at
					// Rectangle[0] are dashed, so that corner and the three lines reaching it
					// appear hidden. The other five edges are solid.
					dt.DrawBrokenLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					// The base outline is drawn in corner order 0-1-2-3-0; in this branch the two
					// dashed edges are the ones touching Rectangle[0].
					dt.DrawBrokenLine(Rectangle[0], Rectangle[1]);
					dt.DrawLine(Rectangle[1], Rectangle[2]);
					dt.DrawLine(Rectangle[2], Rectangle[3]);
					dt.DrawBrokenLine(Rectangle[3], Rectangle[0]);
				    }
				    else if (points[2].Y < Rectangle[2].Y)
				    { // 左 中

					// Left-middle zone: all four apex edges are solid, and only the base edge
					// Rectangle[3]–Rectangle[0] is broken.
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					dt.DrawLine(Rectangle[0], Rectangle[1]);
					dt.DrawLine(Rectangle[1], Rectangle[2]);
					dt.DrawLine(Rectangle[2], Rectangle[3]);
					// Rectangle[3]–Rectangle[0] is dashed in each of the three left-column
					// branches, so it is the base edge tied to the test against Rectangle[0].X.
					dt.DrawBrokenLine(Rectangle[3], Rectangle[0]);
				    }
				    else
				    { // 左 下

					// Bottom-left zone: the hidden corner is Rectangle[3], so the apex edge to it
					// and both base edges meeting there (2–3 and 3–0) are dashed.
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					// This is the only dashed apex edge in the branch; the apex edges to corners
					// 0, 1 and 2 stay solid.
					dt.DrawBrokenLine(points[2], Rectangle[3]);
				
					dt.DrawLine(Rectangle[0], Rectangle[1]);
					dt.DrawLine(Rectangle[1], Rectangle[2]);
					dt.DrawBrokenLine(Rectangle[2], Rectangle[3]);
					dt.DrawBrokenLine(Rectangle[3], Rectangle[0]);
				    }
				}
				else if (points[2].X <= Rectangle[2].X) 
				{
				    // Middle column, reached when Rectangle[0].X <= apex X <= Rectangle[2].X. Here
				    // the top test is strict but the middle test is inclusive, so an apex lying
				    // exactly on Rectangle[2].Y stays in the middle row.
				    if (points[2].Y < Rectangle[0].Y)
				    { // 中 上

					// Top-middle zone: all apex edges are solid, and only the base edge
					// Rectangle[0]–Rectangle[1] is broken; that edge is dashed in every top-row
					// case.
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					dt.DrawBrokenLine(Rectangle[0], Rectangle[1]);
					dt.DrawLine(Rectangle[1], Rectangle[2]);
					dt.DrawLine(Rectangle[2], Rectangle[3]);
					dt.DrawLine(Rectangle[3], Rectangle[0]);
				    }
				    else if (points[2].Y <= Rectangle[2].Y)
				    { // 中 中

					// Centre zone: the apex lies within the base's X and Y span, so none of the
					// eight edges is dashed. With the example corners, an apex at (30,40) lands
					// here, and so does one on a border such as (10,20).
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					dt.DrawLine(Rectangle[0], Rectangle[1]);
					dt.DrawLine(Rectangle[1], Rectangle[2]);
					dt.DrawLine(Rectangle[2], Rectangle[3]);
					dt.DrawLine(Rectangle[3], Rectangle[0]);
				    }
				    else
				    { // 中 下

					// Bottom-middle zone: only the base edge Rectangle[2]–Rectangle[3] is broken;
					// that edge is dashed in every bottom-row case, and all apex edges are solid.
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					dt.DrawLine(Rectangle[0], Rectangle[1]);
					dt.DrawLine(Rectangle[1], Rectangle[2]);
					dt.DrawBrokenLine(Rectangle[2], Rectangle[3]);
					dt.DrawLine(Rectangle[3], Rectangle[0]);
				    }
				}
				else
				{
				    // Right column, reached when the apex X exceeds Rectangle[2].X. Its row tests
				    // use the same strict pair as the left column.
				    if (points[2].Y < Rectangle[0].Y)
				    { // 右 上

					// Top-right zone: Rectangle[1] is the hidden corner, so the apex edge to it
					// and the base edges 0–1 and 1–2 are dashed.
					dt.DrawLine(points[2], Rectangle[0]);
					// The apex edges are issued in corner order 0 to 3 in every branch, so from
					// zone to zone only the choice between DrawLine and DrawBrokenLine changes.
					dt.DrawBrokenLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					dt.DrawBrokenLine(Rectangle[0], Rectangle[1]);
					dt.DrawBrokenLine(Rectangle[1], Rectangle[2]);
					dt.DrawLine(Rectangle[2], Rectangle[3]);
					dt.DrawLine(Rectangle[3], Rectangle[0]);
				    }
				    else if (points[2].Y < Rectangle[2].Y)
				    { // 右 中

					// Right-middle zone: only the base edge Rectangle[1]–Rectangle[2] is broken;
					// that edge is dashed in every right-column case.
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);

					dt.DrawLine(Rectangle[0], Rectangle[1]);
					dt.DrawBrokenLine(Rectangle[1], Rectangle[2]);
					dt.DrawLine(Rectangle[2], Rectangle[3]);
					dt.DrawLine(Rectangle[3], Rectangle[0]);
				    }
				    else
				    { // 右 下

					// Bottom-right zone: Rectangle[2] is the hidden corner, and its apex edge plus
					// the base edges 1–2 and 2–3 are dashed.
					dt.DrawLine(points[2], Rectangle[0]);
					dt.DrawLine(points[2], Rectangle[1]);
					dt.DrawBrokenLine(points[2], Rectangle[2]);
					dt.DrawLine(points[2], Rectangle[3]);
				
					dt.DrawLine(Rectangle[0], Rectangle[1]);
					// Each completed branch issues exactly eight calls, four apex edges and four
					// base edges. Every zone therefore draws the full wireframe and differs only
					// in which segments are broken.
					dt.DrawBrokenLine(Rectangle[1], Rectangle[2]);
					dt.DrawBrokenLine(Rectangle[2], Rectangle[3]);
					dt.DrawLine(Rectangle[3], Rectangle[0]);
				    }
				}
			    }
			    else
			    {
				// Preview while the shape is incomplete. With counter 1, only the base is shown,
				// as a polygon spanned from points[0] to the live currentPoint. When counter is
				// neither 1 nor 2, nothing is drawn.
				if (counter == 1)
				{ // 길이 기동중

				    // The corners come from currentPoint on every call, so the preview follows the
				    // latest position without storing it.
				    dt.DrawPolygon(GetRectanglePoint(points[0], currentPoint));
				}
				else if (counter == 2)
				{ // 높이 기동중
				
				    // Second stage: the base is fixed from points[0] and points[1], and
				    // currentPoint is used as the apex. This shows the same solid and dashed
				    // wireframe that the completed shape will draw from points[2].
				    Rectangle = GetRectanglePoint(points[0], points[1]);
				
				    // Same nine-zone classification as the completed case, with currentPoint in
				    // place of points[2]. Any change to the zone tests or dashed edges must be
				    // made here, in the completed branch and in SVGDraw to keep the preview, the
				    // final drawing and the export consistent.
				    if (currentPoint.X < Rectangle[0].X)
				    {
					// Left column, top row: the dashed lines all meet at Rectangle[0].
					if (currentPoint.Y < Rectangle[0].Y)
					{ // 左上

					    dt.DrawBrokenLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawBrokenLine(Rectangle[0], Rectangle[1]);
					    dt.DrawLine(Rectangle[1], Rectangle[2]);
					    dt.DrawLine(Rectangle[2], Rectangle[3]);
					    dt.DrawBrokenLine(Rectangle[3], Rectangle[0]);
					}
					else if (currentPoint.Y < Rectangle[2].Y)
					{ // 左中

					    // Left column, middle row: only the base edge 3–0 is dashed.
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawLine(Rectangle[0], Rectangle[1]);
					    dt.DrawLine(Rectangle[1], Rectangle[2]);
					    dt.DrawLine(Rectangle[2], Rectangle[3]);
					    dt.DrawBrokenLine(Rectangle[3], Rectangle[0]);
					}
					else
					{ // 左下
					
					    // Left column, bottom row: the dashed lines all meet at Rectangle[3].
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawBrokenLine(currentPoint, Rectangle[3]);
				
					    dt.DrawLine(Rectangle[0], Rectangle[1]);
					    dt.DrawLine(Rectangle[1], Rectangle[2]);
					    dt.DrawBrokenLine(Rectangle[2], Rectangle[3]);
					    dt.DrawBrokenLine(Rectangle[3], Rectangle[0]);
					}
				    }
				    else if (currentPoint.X <= Rectangle[2].X) 
				    {
					// Middle column; as in the completed case, the X bound tested before this
					// block is inclusive and the top-row test here is strict.
					if (currentPoint.Y < Rectangle[0].Y)
					{ // 中上

					    // Top-middle preview: only the base edge 0–1 is dashed.
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawBrokenLine(Rectangle[0], Rectangle[1]);
					    dt.DrawLine(Rectangle[1], Rectangle[2]);
					    dt.DrawLine(Rectangle[2], Rectangle[3]);
					    dt.DrawLine(Rectangle[3], Rectangle[0]);
					}
					else if (currentPoint.Y <= Rectangle[2].Y)
					{ // 中中

					    // Centre preview: every edge is solid.
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawLine(Rectangle[0], Rectangle[1]);
					    dt.DrawLine(Rectangle[1], Rectangle[2]);
					    dt.DrawLine(Rectangle[2], Rectangle[3]);
					    dt.DrawLine(Rectangle[3], Rectangle[0]);
					}
					else
					{ // 中下

					    // Bottom-middle preview: only the base edge 2–3 is dashed.
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawLine(Rectangle[0], Rectangle[1]);
					    dt.DrawLine(Rectangle[1], Rectangle[2]);
					    dt.DrawBrokenLine(Rectangle[2], Rectangle[3]);
					    dt.DrawLine(Rectangle[3], Rectangle[0]);
					}
				    }
				    else
				    {
					// Right column, top row: the dashed lines all meet at Rectangle[1].
					if (currentPoint.Y < Rectangle[0].Y)
					{ // 右上

					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawBrokenLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawBrokenLine(Rectangle[0], Rectangle[1]);
					    dt.DrawBrokenLine(Rectangle[1], Rectangle[2]);
					    dt.DrawLine(Rectangle[2], Rectangle[3]);
					    dt.DrawLine(Rectangle[3], Rectangle[0]);
					}
					else if (currentPoint.Y < Rectangle[2].Y)
					{ // 右中

					    // Right-middle preview: only the base edge 1–2 is dashed.
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);

					    dt.DrawLine(Rectangle[0], Rectangle[1]);
					    dt.DrawBrokenLine(Rectangle[1], Rectangle[2]);
					    dt.DrawLine(Rectangle[2], Rectangle[3]);
					    dt.DrawLine(Rectangle[3], Rectangle[0]);
					}
					else
					{ // 右下

					    // Right column, bottom row: the dashed lines all meet at Rectangle[2].
					    dt.DrawLine(currentPoint, Rectangle[0]);
					    dt.DrawLine(currentPoint, Rectangle[1]);
					    dt.DrawBrokenLine(currentPoint, Rectangle[2]);
					    dt.DrawLine(currentPoint, Rectangle[3]);
				
					    dt.DrawLine(Rectangle[0], Rectangle[1]);
					    dt.DrawBrokenLine(Rectangle[1], Rectangle[2]);
					    dt.DrawBrokenLine(Rectangle[2], Rectangle[3]);
					    dt.DrawLine(Rectangle[3], Rectangle[0]);
					}
				    }
				    
				}

			    }
			}
 

		/// <summary>
		/// Writes the completed pyramid as an SVG g element that holds a defs block recording the
		/// three defining points, followed by eight line elements dashed by the same nine-zone
		/// rules as Draw. An incomplete shape writes nothing at all. The method closes every
		/// element it opens, so the writer is left at the same depth as before the call.
		/// </summary>
		public override void SVGDraw (XmlWriter SVGWriter)
		{
			// Holds the four base corners; it is the same array that Draw keeps in its local
			// Rectangle.
			Point[] Quadratic;
			
			// Only the finished shape is exported; the preview stages have no SVG form.
			if (HasCompleted())
			{
			
				// The g element wraps both the metadata and the lines; it is closed only after the
				// zone branches, at the end of this block.
				SVGWriter.WriteStartElement("g");
			
					// Under the SVG standard, content inside defs is not rendered, so the shape
					// element below carries data without changing the picture.
					SVGWriter.WriteStartElement("defs");

						SVGWriter.WriteStartElement("shape");

							// The type element holds a fixed lowercase identifier for this drawer
							// kind, written as element text.
							SVGWriter.WriteStartElement("type");
								SVGWriter.WriteString("quadraticpyramiddrawer");
							SVGWriter.WriteEndElement();

							// Each defining point is written as nested x and y elements whose text
							// is the integer coordinate's ToString output. FirstPoint and
							// SecondPoint are the base-spanning points.
							SVGWriter.WriteStartElement("FirstPoint");	

								SVGWriter.WriteStartElement("x");
									SVGWriter.WriteString(points[0].X.ToString());
								SVGWriter.WriteEndElement();

								SVGWriter.WriteStartElement("y");
									SVGWriter.WriteString(points[0].Y.ToString());
								SVGWriter.WriteEndElement();

							SVGWriter.WriteEndElement();



							// SecondPoint uses the same nested x and y layout as FirstPoint.
							SVGWriter.WriteStartElement("SecondPoint");

								SVGWriter.WriteStartElement("x");
									SVGWriter.WriteString(points[1].X.ToString());
								SVGWriter.WriteEndElement();

								SVGWriter.WriteStartElement("y");
									SVGWriter.WriteString(points[1].Y.ToString());
								SVGWriter.WriteEndElement();

							SVGWriter.WriteEndElement();



							// ThirdPoint is the apex, the point that selects the zone branch
							// below.
							SVGWriter.WriteStartElement("ThirdPoint");

								SVGWriter.WriteStartElement("x");
									SVGWriter.WriteString(points[2].X.ToString());
								SVGWriter.WriteEndElement();

								SVGWriter.WriteStartElement("y");
									SVGWriter.WriteString(points[2].Y.ToString());
								SVGWriter.WriteEndElement();

							SVGWriter.WriteEndElement();



						// Closes shape; the next call closes defs, leaving the writer inside g for
						// the line elements.
						SVGWriter.WriteEndElement();

					SVGWriter.WriteEndElement();

				// The corners are derived the same way as in Draw, so the exported edges match the
				// ones drawn on screen.
				Quadratic = GetRectanglePoint(points[0], points[1]);
				
				// Left column, using the same strict X test against Quadratic[0].X as Draw.
				if (points[2].X < Quadratic[0].X)
				{
				    // Top row of the left column, using a strict test against Quadratic[0].Y.
				    if (points[2].Y < Quadratic[0].Y)
				    { // 左 上

					// Every line element gets fill none, a black stroke and stroke-width 1. The
					// start point goes into x1 and y1, the end point into x2 and y2, and each is
					// written as an attribute string.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// stroke-dasharray "4 4" gives alternating 4-unit dashes and gaps, the SVG
					// form of a broken line. In the top-left zone it is set on the apex line to
					// Quadratic[0] and on both base edges meeting there.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					// Base edge 0–1 is dashed, matching Draw's top-left branch.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					// Base edge 0–3 is written from Quadratic[0] to Quadratic[3], the opposite
					// direction from Draw's 3-to-0 call. Direction makes no difference to a
					// straight segment.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				    else if (points[2].Y < Quadratic[2].Y)
				    { // 左 中

					// Left-middle zone: four solid apex lines and four base lines, of which only
					// the 0–3 edge carries the dash pattern.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// This is the only dashed line in the left-middle branch.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				    else
				    { // 左 下

					// Left-bottom zone: dashes on the apex line to Quadratic[3] and on the base
					// edges 2–3 and 0–3.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// The apex line to the hidden corner Quadratic[3] is dashed.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					// Base edge 2–3 is dashed because the apex lies in the bottom row.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					// Base edge 0–3 is dashed because the apex lies in the left column.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				}
				else if (points[2].X <= Quadratic[2].X) 
				{
				    // Middle column; the X bound is inclusive, so an apex X exactly equal to
				    // Quadratic[2].X stays here.
				    if (points[2].Y < Quadratic[0].Y)
				    { // 中 上

					// Top-middle zone: of the eight lines, only the base edge 0–1 is dashed.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// The single dashed line of the top-middle zone.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();
				    }
				    else if (points[2].Y <= Quadratic[2].Y)
				    { // 中 中

					// Centre zone: no line in this branch sets stroke-dasharray, so all eight
					// lines are solid.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();
				    }
				    else
				    { // 중 하

					// Bottom-middle zone: only the base edge 2–3 is dashed.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// The single dashed line of the bottom-middle zone.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				}
				else
				{
				    // Right column, where the apex X is greater than Quadratic[2].X.
				    if (points[2].Y < Quadratic[0].Y)
				    { // 右 上

					// Top-right zone: dashes on the apex line to Quadratic[1] and on the base
					// edges 0–1 and 1–2.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// The apex line to the hidden corner Quadratic[1] is dashed.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				    else if (points[2].Y < Quadratic[2].Y)
				    { // 右 中

					// Right-middle zone: only the base edge 1–2 is dashed.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// The single dashed line of the right-middle zone.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				    else
				    { // 右 下

					// Bottom-right zone: dashes on the apex line to Quadratic[2] and on the base
					// edges 1–2 and 2–3.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[0].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					// The apex line to the hidden corner Quadratic[2] is dashed.
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", points[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[1].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[2].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
					SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", Quadratic[2].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[2].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill", "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", Quadratic[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", Quadratic[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", Quadratic[3].X.ToString());
						SVGWriter.WriteAttributeString("y2", Quadratic[3].Y.ToString());
					SVGWriter.WriteEndElement();

				    }
				}
				
				// Closes the g element opened at the start. Each branch writes eight
				// self-contained line elements, so this end call pairs with that start whichever
				// zone was taken.
				SVGWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Returns the axis-aligned bounding box of the four base corners and the apex. Before the
		/// shape is complete, it returns a default Rectangle whose position and size are all zero.
		/// </summary>
		public override System.Drawing.Rectangle GetDrawArea()
		{
			if (HasCompleted())
			{
            		    // Holds the four base corners; within this block the name shadows the
            		    // System.Drawing type.
            		    Point[] Rectangle;

			    // A queue is used only as a collection that the loop below can scan.
			    Queue polygonQ;
			    Point p;
            		    // The extremes start at opposite sentinels, so the first point within
            		    // ±10000 replaces them.
            		    int minX = 10000;
			    int minY = 10000;
			    int maxX = -10000;
			    int maxY = -10000;
			
			    // The base corners are computed from the first two points, the same way Draw
			    // computes them.
			    Rectangle = GetRectanglePoint(points[0], points[1]);
			    // The queue is filled with the four corners so that the loop can scan the corners
			    // and the apex together.
			    polygonQ = new Queue(Rectangle);
			    // The apex is included because it may lie outside the base rectangle, for example
			    // above it, and would otherwise be clipped from the area.
			    polygonQ.Enqueue(points[2]);

			    // Example: corners with X 10 and 50 and Y 20 and 60, plus an apex at (30,5), give
			    // minX 10, minY 5, maxX 50 and maxY 60.
			    foreach (Point pp in polygonQ)
			    {
				p = pp;
				if (minX > p.X) minX = p.X;
				if (minY > p.Y) minY = p.Y;
				if (maxX < p.X) maxX = p.X;
				if (maxY < p.Y) maxY = p.Y;
			    }

			    // Width and height are the spans between the extremes, so the example yields
			    // Rectangle(10,5,40,55). If all points coincide, the width and height are zero.
			    return new Rectangle(minX, minY, maxX - minX, maxY - minY);
			}
			else return new Rectangle();
		}

		/// <summary>
		/// Supplies the point sequence for the completed shape. Before completion, the base class's
		/// sequence is returned unchanged.
		/// </summary>
		public override Queue GetDrawPoint()
		{
			    Point[] Rectangle;
			    Queue p;
			
			    // The completed branch builds a new queue on every call, so callers can consume it
			    // without affecting later calls.
			    if (HasCompleted())
			    {
				Rectangle = GetRectanglePoint(points[0], points[1]);
				p = new Queue();
				// The sequence starts with the four base corners in index order.
				p.Enqueue(Rectangle[0]);
				p.Enqueue(Rectangle[1]);
				p.Enqueue(Rectangle[2]);
				p.Enqueue(Rectangle[3]);
				// After the corners comes the apex, then corners 0 and 1, the apex again, and
				// corners 2 and 3. That makes ten entries in total, with the apex appearing twice
				// and each corner twice.
				p.Enqueue(points[2]);
				p.Enqueue(Rectangle[0]);
				p.Enqueue(Rectangle[1]);

				p.Enqueue(points[2]);
				p.Enqueue(Rectangle[2]);
				p.Enqueue(Rectangle[3]);
			    }
			    else

			    p = base.GetDrawPoint();

			    // Returns either the ten-entry sequence or whatever the base class produced for an
			    // incomplete shape.
			    return p;
		}

		/// <summary>
		/// Reports 10, the same number of entries that the completed GetDrawPoint sequence
		/// contains.
		/// </summary>
		public override int NumberOfTop()
		{
			return 10;
		}


	}
}

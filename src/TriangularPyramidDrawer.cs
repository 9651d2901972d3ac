/*
 * Draws a triangular pyramid from three stored points: the first two fix one base edge,
 * TrianglePoint derives the third base corner from them, and the third point is joined to all
 * three base corners. Draw, SVGDraw and GetDrawArea each recompute that derived corner instead of
 * storing it, so all three stay consistent with the same inputs. Draw and SVGDraw also compute a
 * base center with TriangleCenterPoint and use SideOfLine sign products to choose which of the six
 * edges are dashed. HasCompleted gates every method: finished shapes use points[0..2], while Draw
 * previews unfinished ones from counter and currentPoint.
 */
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// 三角锥
	/// </summary>
	internal class TriangularPyramidDrawer : ThreeDimensionDrawer
	{
		/// <summary>
		/// Creates a drawer with no points yet, so HasCompleted starts false until points are
		/// placed through the base class; NewShapeDrawer relies on this form.
		/// </summary>
		public TriangularPyramidDrawer()
		{
		}

		/// <summary>
		/// Passes the three points straight to the base constructor; p1 and p2 become the base edge
		/// and p3 the point joined to every base corner.
		/// </summary>
		public TriangularPyramidDrawer(Point p1, Point p2, Point p3)
			: base(p1, p2, p3)
		{

		}

		/// <summary>
		/// Returns a fresh, empty drawer of this same type rather than a copy, so no points or
		/// counter state carry over to the new instance.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer()
		{
			return new TriangularPyramidDrawer();
		}

		/// <summary>
		/// Eight matches the number of entries GetDrawPoint enqueues for a completed shape, where
		/// four distinct points appear twice each.
		/// </summary>
		public override int NumberOfTop()
		{
			return 8;
		}

		/// <summary>
		/// Lists the shape's points in a fixed order of eight: points[0], points[1], points[2], the
		/// derived corner, then points[1], points[0], points[2] and the derived corner again.
		/// </summary>
		public override Queue GetDrawPoint()
		{
			// Only a completed shape has points[0..2] filled, which the derived corner and the
			// queue below need; otherwise the base class decides the result.
			if (HasCompleted())
			{
				// The derived base corner is recomputed from the first two points on each call, so
				// it always follows any change to them.
				Point p3 = TrianglePoint(points[0], points[1]);
				// A non-generic Queue is used, so entries come back as object and callers must
				// cast them to Point.
				Queue tripoints = new Queue();
				tripoints.Enqueue(points[0]);
				tripoints.Enqueue(points[1]);
				tripoints.Enqueue(points[2]);
				tripoints.Enqueue(p3);
				tripoints.Enqueue(points[1]);
				tripoints.Enqueue(points[0]);
				tripoints.Enqueue(points[2]);
				tripoints.Enqueue(p3);
				//返回
				return tripoints;
			}
			else
			{
				// An unfinished shape has no derived corner yet, so the base class's point list is
				// returned unchanged.
				return base.GetDrawPoint();
			}
		}

		/// <summary>
		/// Renders either the finished pyramid or a preview that follows currentPoint while the
		/// shape is still being placed; each edge goes through DrawLine for solid or DrawBrokenLine
		/// for dashed.
		/// </summary>
		public override void Draw(DrawTarget dt)
		{
			// With all three points present, the pyramid is drawn from stored points only, and
			// currentPoint is ignored.
			if (HasCompleted())
			{
				// Each factor below multiplies SideOfLine for points[2] by SideOfLine for the base
				// center against one base edge. The product is positive when both results share a
				// sign, negative when they differ, and zero when either is zero. l12 tests the
				// edge points[1]–derived corner, l01 tests points[0]–derived corner, and l10 tests
				// points[1]–points[0].
				Point p3 = TrianglePoint(points[0], points[1]);
				//求三角锥底心
				Point center = TriangleCenterPoint(points[0], points[1], p3);
				//测试每边是否可见
				int l12 = SideOfLine(points[1], p3, points[2]) * SideOfLine(points[1], p3, center);
				// Example: if SideOfLine gives -1 for points[2] and 1 for the center against
				// points[0]–derived corner, l01 is -1 and that edge counts as crossed.
				int l01 = SideOfLine(points[0], p3, points[2]) * SideOfLine(points[0], p3, center);
				int l10 = SideOfLine(points[1], points[0], points[2]) * SideOfLine(points[1], points[0], center);
				// A non-negative product means zero or two factors are negative, or one is zero. A
				// negative product means one or three are negative. One inner branch always
				// matches in either case, so exactly six edges are drawn.
				if (l12 * l01 * l10 >= 0)
				{
					//锥不可见
					if (l12 >= 0 && l01 >= 0 && l10 >= 0)
					{
						//全可见
						dt.DrawLine(points[0], points[1]);
						// With no negative factor, this branch draws all six edges solid: the
						// three base edges and the three edges to points[2].
						dt.DrawLine(points[0], p3);
						dt.DrawLine(points[1], p3);

						dt.DrawLine(points[1], points[2]);
						dt.DrawLine(points[0], points[2]);
						dt.DrawLine(p3, points[2]);
					}
					else if (l12 >= 0)
					{
						//只有AB可见
						dt.DrawBrokenLine(points[0], points[1]);
						// Two factors are negative here. With l12 non-negative, every edge
						// touching points[0] is dashed (to points[1], the derived corner and
						// points[2]), and the other three are solid.
						dt.DrawBrokenLine(points[0], p3);
						dt.DrawLine(points[1], p3);

						dt.DrawLine(points[1], points[2]);
						dt.DrawBrokenLine(points[0], points[2]);
						dt.DrawLine(p3, points[2]);
					}
					else if (l01 >= 0)
					{
						//只有BD可见
						dt.DrawBrokenLine(points[0], points[1]);
						// Here l12 is negative and l01 non-negative, so the three edges touching
						// points[1] are dashed, and the edges out of points[0] and the derived
						// corner to points[2] stay solid.
						dt.DrawLine(points[0], p3);
						dt.DrawBrokenLine(points[1], p3);

						dt.DrawBrokenLine(points[1], points[2]);
						dt.DrawLine(points[0], points[2]);
						dt.DrawLine(p3, points[2]);
					}
					else if (l10 >= 0)
					{
						//只有AD可见
						dt.DrawLine(points[0], points[1]);
						// Reached only when l12 and l01 are both negative, so l10 must be
						// non-negative; the three edges touching the derived corner are dashed.
						dt.DrawBrokenLine(points[0], p3);
						dt.DrawBrokenLine(points[1], p3);

						dt.DrawLine(points[1], points[2]);
						dt.DrawLine(points[0], points[2]);
						dt.DrawBrokenLine(p3, points[2]);
					}
				}
				else
				{
					//锥可见
					if (l12 < 0)
					{
						//AB不可见
						dt.DrawLine(points[0], points[1]);
						// In a negative product, the first negative factor in the order l12, l01,
						// l10 picks the single dashed edge. Here l12 is negative, so only
						// points[1]–derived corner is dashed, even when all three factors are
						// negative.
						dt.DrawLine(points[0], p3);
						dt.DrawBrokenLine(points[1], p3);

						dt.DrawLine(points[1], points[2]);
						dt.DrawLine(points[0], points[2]);
						dt.DrawLine(p3, points[2]);
					}
					else if (l01 < 0)
					{
						//BD不可见
						dt.DrawLine(points[0], points[1]);
						// l12 is non-negative here and l01 negative, so only the base edge
						// points[0]–derived corner is dashed.
						dt.DrawBrokenLine(points[0], p3);
						dt.DrawLine(points[1], p3);

						dt.DrawLine(points[1], points[2]);
						dt.DrawLine(points[0], points[2]);
						dt.DrawLine(p3, points[2]);
					}
					else if (l10 < 0)
					{
						//AD不可见
						dt.DrawBrokenLine(points[0], points[1]);
						// Only l10 is negative, so the base edge points[0]–points[1] is the one
						// dashed line, and the rest stay solid.
						dt.DrawLine(points[0], p3);
						dt.DrawLine(points[1], p3);

						dt.DrawLine(points[1], points[2]);
						dt.DrawLine(points[0], points[2]);
						dt.DrawLine(p3, points[2]);
					}
				}
			}
			else
			{
				// Unfinished shapes draw only at counter 1 or 2; any other counter value draws
				// nothing.
				if (counter == 1)
				{

					// With one point placed, currentPoint stands in for the second base point, so
					// the preview is the base triangle formed by points[0], currentPoint and their
					// derived corner.
					Point p2 = TrianglePoint(points[0], currentPoint);
					dt.DrawLine(points[0], currentPoint);
					dt.DrawLine(points[0], p2);
					dt.DrawLine(currentPoint, p2);
				}
				else if (counter == 2)
				{

					// With two points placed, the base is fixed from stored points, and
					// currentPoint stands in for points[2]. The same side tests and branch table
					// as the finished shape then run against it.
					Point p3 = TrianglePoint(points[0], points[1]);
					Point center = TriangleCenterPoint(points[0], points[1], p3);
					// These factors match the completed case, with currentPoint replacing
					// points[2] as the first SideOfLine argument.
					int l12 = SideOfLine(points[1], p3, currentPoint) * SideOfLine(points[1], p3, center);
					int l01 = SideOfLine(points[0], p3, currentPoint) * SideOfLine(points[0], p3, center);
					int l10 = SideOfLine(points[1], points[0], currentPoint) * SideOfLine(points[1], points[0], center);
					// The sign rules and the branch order below mirror the completed drawing, so a
					// change to one table must be made to the other and to SVGDraw to keep the
					// preview and output in step.
					if (l12 * l01 * l10 >= 0)
					{
						//锥不可见
						if (l12 >= 0 && l01 >= 0 && l10 >= 0)
						{
							//全可见
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], p3);
							dt.DrawLine(points[1], p3);

							// Edges from the three base corners end at currentPoint instead of
							// points[2], so the preview tracks the pointer.
							dt.DrawLine(points[1], currentPoint);
							dt.DrawLine(points[0], currentPoint);
							dt.DrawLine(p3, currentPoint);
						}
						else if (l12 >= 0)
						{
							//只有AB可见
							dt.DrawBrokenLine(points[0], points[1]);
							// The dashed set is the same as in the finished shape: edges touching
							// points[0], with the edge to currentPoint standing for the one to
							// points[2].
							dt.DrawBrokenLine(points[0], p3);
							dt.DrawLine(points[1], p3);

							dt.DrawLine(points[1], currentPoint);
							dt.DrawBrokenLine(points[0], currentPoint);
							dt.DrawLine(p3, currentPoint);
						}
						else if (l01 >= 0)
						{
							//只有BD可见
							dt.DrawBrokenLine(points[0], points[1]);
							dt.DrawLine(points[0], p3);
							dt.DrawBrokenLine(points[1], p3);

							// The edge from points[1] to currentPoint is dashed here, as the edge
							// from points[1] to points[2] is in the completed table.
							dt.DrawBrokenLine(points[1], currentPoint);
							dt.DrawLine(points[0], currentPoint);
							dt.DrawLine(p3, currentPoint);
						}
						else if (l10 >= 0)
						{
							//只有AD可见
							dt.DrawLine(points[0], points[1]);
							// The edges touching the derived corner are dashed, including the one
							// from the derived corner to currentPoint.
							dt.DrawBrokenLine(points[0], p3);
							dt.DrawBrokenLine(points[1], p3);

							dt.DrawLine(points[1], currentPoint);
							dt.DrawLine(points[0], currentPoint);
							dt.DrawBrokenLine(p3, currentPoint);
						}
					}
					else
					{
						//锥可见
						if (l12 < 0)
						{
							//AB不可见
							dt.DrawLine(points[0], points[1]);
							// Only points[1]–derived corner is dashed; the first negative factor
							// in order l12, l01, l10 wins, as in the finished drawing.
							dt.DrawLine(points[0], p3);
							dt.DrawBrokenLine(points[1], p3);

							dt.DrawLine(points[1], currentPoint);
							dt.DrawLine(points[0], currentPoint);
							dt.DrawLine(p3, currentPoint);
						}
						else if (l01 < 0)
						{
							//BD不可见
							dt.DrawLine(points[0], points[1]);
							// l01 is the first negative factor, so only points[0]–derived corner
							// is dashed.
							dt.DrawBrokenLine(points[0], p3);
							dt.DrawLine(points[1], p3);

							dt.DrawLine(points[1], currentPoint);
							dt.DrawLine(points[0], currentPoint);
							dt.DrawLine(p3, currentPoint);
						}
						else if (l10 < 0)
						{
							//AD不可见
							dt.DrawBrokenLine(points[0], points[1]);
							// Only l10 is negative, so the base edge points[0]–points[1] is the
							// dashed one.
							dt.DrawLine(points[0], p3);
							dt.DrawLine(points[1], p3);

							dt.DrawLine(points[1], currentPoint);
							dt.DrawLine(points[0], currentPoint);
							dt.DrawLine(p3, currentPoint);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the axis-aligned bounding box of all four corners, or an empty rectangle before
		/// completion; the unfinished preview is not covered.
		/// </summary>
		public override Rectangle GetDrawArea()
		{
			// The derived corner exists only once points[0] and points[1] are set, so the bounds
			// are computed only for a completed shape.
			if (HasCompleted())
			{
				//求出最大区域
				Point p3 = TrianglePoint(points[0], points[1]);
				// new Queue(points) copies the stored points into a new queue, so adding the
				// derived corner leaves the shape's own points untouched.
				Queue plist = new Queue(points);
				plist.Enqueue(p3);

				// The bounds start at +10000 for the minimums and -10000 for the maximums, so the
				// result is exact only while every coordinate lies between -10000 and 10000.
				int minX = 10000, minY = 10000, maxX = -10000, maxY = -10000;
				// Example: for the points (0,0), (10,0) and (5,20), with a derived corner of
				// (20,10), the loop ends with minX 0, minY 0, maxX 20 and maxY 20.
				foreach (Point p in plist)
				{
					if (minX > p.X) { minX = p.X; }
					if (minY > p.Y) { minY = p.Y; }
					if (maxX < p.X) { maxX = p.X; }
					if (maxY < p.Y) { maxY = p.Y; }
				}

				// Width and height are the max minus the min; with the example above this gives
				// Rectangle(0,0,20,20). Collinear points along one axis give a zero width or
				// height.
				return new Rectangle(minX, minY, maxX - minX, maxY - minY);
			}
			else
			{
				// Before completion the result is Rectangle() with location (0,0) and zero size.
				return new Rectangle();
			}
		}

		/// <summary>
		/// Writes a completed pyramid as one SVG g element. It holds a defs block that records the
		/// shape type and its three stored points, followed by six line elements that use the same
		/// dashed/solid choice as Draw. Nothing is written while the shape is unfinished.
		/// </summary>
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			// Without this check points[0..2] and the derived corner would be unavailable, so an
			// unfinished shape writes no element at all.
			if (HasCompleted())
			{
				// The g element stays open through all the line elements below and is closed at
				// the end of this branch, so every return path must keep the writes balanced.
				SVGWriter.WriteStartElement("g");
				SVGWriter.WriteStartElement("defs");

				// The shape block stores only the three input points as x/y child elements; the
				// derived corner is not saved, because it is rebuilt from the first two points by
				// TrianglePoint.
				SVGWriter.WriteStartElement("shape");
				SVGWriter.WriteStartElement("type"); SVGWriter.WriteString("triangularpyramiddrawer"); SVGWriter.WriteEndElement();
				// Coordinates are written with int.ToString, in the same order as points[0],
				// points[1] and points[2].
				SVGWriter.WriteStartElement("FirstPoint"); SVGWriter.WriteStartElement("x"); SVGWriter.WriteString(points[0].X.ToString()); SVGWriter.WriteEndElement(); SVGWriter.WriteStartElement("y"); SVGWriter.WriteString(points[0].Y.ToString()); SVGWriter.WriteEndElement(); SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("SecondPoint"); SVGWriter.WriteStartElement("x"); SVGWriter.WriteString(points[1].X.ToString()); SVGWriter.WriteEndElement(); SVGWriter.WriteStartElement("y"); SVGWriter.WriteString(points[1].Y.ToString()); SVGWriter.WriteEndElement(); SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("ThirdPoint"); SVGWriter.WriteStartElement("x"); SVGWriter.WriteString(points[2].X.ToString()); SVGWriter.WriteEndElement(); SVGWriter.WriteStartElement("y"); SVGWriter.WriteString(points[2].Y.ToString()); SVGWriter.WriteEndElement(); SVGWriter.WriteEndElement();
				// This end element closes shape, and the following one closes defs; removing
				// either would nest the line elements inside the stored data.
				SVGWriter.WriteEndElement();

				SVGWriter.WriteEndElement();
				// The derived corner, base center and three factors are computed as in Draw, so
				// the SVG edge styles match the on-screen drawing.
				Point p3 = TrianglePoint(points[0], points[1]);
				//求三角锥底心
				Point center = TriangleCenterPoint(points[0], points[1], p3);
				//测试每边是否可见
				int l12 = SideOfLine(points[1], p3, points[2]) * SideOfLine(points[1], p3, center);
				int l01 = SideOfLine(points[0], p3, points[2]) * SideOfLine(points[0], p3, center);
				int l10 = SideOfLine(points[1], points[0], points[2]) * SideOfLine(points[1], points[0], center);
				// A non-negative product selects the two-or-zero-negative table and a negative
				// product the single-dashed-edge table, just as in Draw.
				if (l12 * l01 * l10 >= 0)
				{
					//锥不可见
					if (l12 >= 0 && l01 >= 0 && l10 >= 0)
					{
						//全可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// All lines use a black stroke of width 1 with no fill. A dashed edge
						// differs only by stroke-dasharray "4 4", which alternates 4-unit dashes
						// and gaps.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
					else if (l12 >= 0)
					{
						//只有AB可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// Matches the Draw branch where l12 is non-negative: the edges from
						// points[0] to points[1], the derived corner and points[2] carry the dash
						// pattern.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
					else if (l01 >= 0)
					{
						//只有BD可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// Matches the Draw branch where l01 is non-negative: points[0]–points[1],
						// points[1]–derived corner and points[1]–points[2] are dashed.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
					else if (l10 >= 0)
					{
						//只有AD可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// Matches the Draw branch where only l10 is non-negative: the three edges
						// touching the derived corner are dashed.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
				}
				else
				{
					//锥可见
					if (l12 < 0)
					{
						//AB不可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// In the negative-product table only one line gets stroke-dasharray. Here
						// it is points[1]–derived corner, because l12 is checked first.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
					else if (l01 < 0)
					{
						//BD不可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// l01 is the first negative factor, so only points[0]–derived corner is
						// written dashed.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
					else if (l10 < 0)
					{
						//AD不可见
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("stroke-dasharray", "4 4"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[1].X.ToString()); SVGWriter.WriteAttributeString("y2", points[1].Y.ToString()); SVGWriter.WriteEndElement();
						// Only l10 is negative, so the base edge points[0]–points[1] is the dashed
						// line.
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", p3.X.ToString()); SVGWriter.WriteAttributeString("y2", p3.Y.ToString()); SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[1].X.ToString()); SVGWriter.WriteAttributeString("y1", points[1].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", points[0].X.ToString()); SVGWriter.WriteAttributeString("y1", points[0].Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
						SVGWriter.WriteStartElement("line"); SVGWriter.WriteAttributeString("fill", "none"); SVGWriter.WriteAttributeString("stroke", "black"); SVGWriter.WriteAttributeString("stroke-width", "1"); SVGWriter.WriteAttributeString("x1", p3.X.ToString()); SVGWriter.WriteAttributeString("y1", p3.Y.ToString()); SVGWriter.WriteAttributeString("x2", points[2].X.ToString()); SVGWriter.WriteAttributeString("y2", points[2].Y.ToString()); SVGWriter.WriteEndElement();
					}
				}
				// Closes the g element opened at the start of the completed branch.
				SVGWriter.WriteEndElement();
			}
		}


		/// <summary>
		/// The body is empty, so this shape adds nothing beyond its edges when its info is
		/// requested.
		/// </summary>
		public override void DrawInfo(DrawTarget target)
		{
		}

	}
}

/*
 * Draws a triangular prism from three points the user picks. The first two points fix a front
 * triangle, and TrianglePoint supplies its third corner. The third point sets where the back
 * triangle sits, measured as an offset from the centre that TriangleCenterPoint returns. Draw
 * paints the prism on a DrawTarget and also previews it while points are still being picked,
 * SVGDraw writes the same figure as SVG line elements, and GetDrawArea and GetDrawPoint report its
 * bounds and corners. Each of these paths recomputes the third corner and the offset from the
 * inherited points array instead of storing them, and Draw and SVGDraw pick solid or dashed edges
 * by the same case analysis.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// 三角柱を表すクラスだよ
	/// </summary>
	internal class TriangularPrismDrawer : ThreeDimensionDrawer
	{
		/// <summary>
		/// Creates a prism with no points picked yet; NewShapeDrawer uses this form to hand out a
		/// fresh shape of the same kind.
		/// </summary>
		public TriangularPrismDrawer() : base()
		{
		}

		/// <summary>
		/// Passes the three points straight to the base constructor. Every method below reads the
		/// vertices back through points[0], points[1] and points[2], where points[2] is not a
		/// triangle corner but the point the triangle's centre is moved to for the back face.
		/// </summary>
		public TriangularPrismDrawer(Point p1, Point p2, Point p3) 
			: base(p1, p2, p3)
		{
		}

		// クリッピングに使用する四角形用の点(3次元図形でもここから正確に返すことは困難)
		public override Rectangle GetDrawArea()
		{
			// The bounds depend on points[2], so they are only computed once HasCompleted reports
			// the shape finished; before that an empty rectangle is returned.
			if(HasCompleted())
			{
				// The front triangle's third corner and its centre are derived exactly as in Draw,
				// so the box covers what Draw paints. GetDrawArea, GetDrawPoint, Draw and SVGDraw
				// all repeat this derivation and must stay in agreement if it changes.
				Point third = TrianglePoint(points[0], points[1]);
				Point center = TriangleCenterPoint(points[0], points[1], third);
				// mx, my is the vector from the triangle's centre to points[2]; adding it to a
				// front corner gives the matching back corner. For example, with centre (5, 3) and
				// points[2] at (8, 7) the offset is (3, 4), so a front corner at (0, 0) has its
				// back copy at (3, 4).
				int mx = points[2].X - center.X;
				int my = points[2].Y - center.Y;

				// Collects all six prism corners, three front and three shifted, because the box
				// must cover both faces; the front triangle alone would leave out the part of the
				// prism lying in the offset direction.
				Queue plist = new Queue ();
				plist.Enqueue(points[0]);
				plist.Enqueue(points[1]);
				plist.Enqueue(third);
				// Back corners are the front corners moved by one shared vector, so the back face
				// is a translated copy of the front triangle with the same shape and size.
				plist.Enqueue(new Point(points[0].X + mx, points[0].Y + my));
				plist.Enqueue(new Point(points[1].X + mx, points[1].Y + my));
				plist.Enqueue(new Point(third.X + mx, third.Y + my));


				// Start values lie beyond the usual screen range, so corners inside that range
				// replace them on the first comparison; the loop then widens the box to take in
				// every corner.
				int minX = 10000;
				int minY = 10000;
				int maxX = -10000;
				int maxY = -10000;

				// Enumerating a non-generic Queue yields objects, so each entry is unboxed back to
				// Point here; every entry enqueued above is a Point.
				foreach(Point p in plist)
				{
					if(minX > p.X){ minX = p.X; }
					if(minY > p.Y){ minY = p.Y; }
					if(maxX < p.X){ maxX = p.X; }
					if(maxY < p.Y){ maxY = p.Y; }
				}

				// Width and height are the spans between the extreme corners. For example, front
				// corners (0, 0), (10, 0), (5, 8) with offset (3, 4) add (3, 4), (13, 4), (8, 12),
				// giving minimum (0, 0) and maximum (13, 12), so the rectangle sits at (0, 0) and
				// measures 13 by 12. No margin is added for line width.
				return new Rectangle(minX, minY, maxX - minX, maxY - minY);				
			}
			else
			{
				// A default Rectangle has zero size at the origin, so an unfinished prism reports
				// no area.
				return new Rectangle();
			}
		}

		// 頂点数を返す
		public override int NumberOfTop()
		{
			// Twelve is the number of entries GetDrawPoint enqueues for a finished prism, which is
			// the six corners each listed twice. The two methods must change together.
			return 12;
		}

		// 頂点を返す
		public override Queue GetDrawPoint()
		{
			if(HasCompleted())
			{
				// Same derivation of the third corner, the centre and the back offset as in
				// GetDrawArea and Draw.
				Point third = TrianglePoint(points[0], points[1]);
				Point center = TriangleCenterPoint(points[0], points[1], third);
				int mx = points[2].X - center.X;
				int my = points[2].Y - center.Y;

				// pp, np and wp are the back copies of the computed corner, points[1] and
				// points[0], in that order, which reverses the front triangle's order.
				Point pp = new Point(third.X + mx, third.Y + my);
				Point np = new Point(points[1].X + mx, points[1].Y + my);
				Point wp = new Point(points[0].X + mx, points[0].Y + my);


				// The queue holds the front triangle A, B, C and then the back triangle in reverse
				// as C', B', A'. It then lists the corners again as A, C, B and B', C', A', so
				// each corner appears exactly twice and the total matches NumberOfTop.
				Queue ret = new Queue();
				ret.Enqueue(points[0]);
				ret.Enqueue(points[1]);
				ret.Enqueue(third);
				ret.Enqueue(pp);
				ret.Enqueue(np);
				ret.Enqueue(wp);
				ret.Enqueue(points[0]);
				ret.Enqueue(third);
				ret.Enqueue(points[1]);
				ret.Enqueue(np);
				ret.Enqueue(pp);
				ret.Enqueue(wp);

				// Entries come back out in the order they were enqueued, so the pairing of the
				// front and back halves depends on the sequence above.
				return ret;
			}
			else
			{
				// With fewer than three points no prism corners exist yet, so the base class
				// decides what to return.
				return base.GetDrawPoint();
			}
		}

		// 三角柱を生成して返す
		public override ShapeDrawer NewShapeDrawer()
		{
			// Returns a new, empty prism rather than a copy, so none of this instance's points
			// carry over to the next shape.
			return new TriangularPrismDrawer();
		}

		// 三角柱を描画する
		public override void Draw(DrawTarget dt)
		{
			// 3点が取得されている場合
			if(HasCompleted())
			{
				// 第3の点を求める
				Point third = TrianglePoint(points[0], points[1]);
				
				// 第3の点から直線を下ろす
				Point center = TriangleCenterPoint(points[0], points[1], third);
				// dx, dy is the depth vector from the triangle's centre to points[2]; each back
				// corner is a front corner plus this vector. The three values computed next are
				// cross products of that vector with each front corner, so two corners give equal
				// values exactly when the edge between them runs parallel to the depth vector. For
				// example, with (dx, dy) = (3, 4), A = (0, 0) and B = (3, 4) both give 0, which
				// sends drawing to the AB-parallel branch.
				int dx = points[2].X - center.X;
				int dy = points[2].Y - center.Y;
				
				// 点Aの射影
				int left1 = dx * points[0].Y - dy * points[0].X;
				// 点Bの射影
				int inner1 = dx * points[1].Y - dy * points[1].X;
				// 点Cの射影
				int right1 = dx * third.Y - dy * third.X;
				

				
				// どの辺も奥行き方向と平行ではない時
				if((left1 != inner1) && (left1 != right1) && (inner1 != right1))
				{
					// When no edge is parallel to the depth vector the three values are distinct,
					// so exactly one corner lies strictly between the largest and the smallest.
					// That middle corner decides which edges count as hidden, and its depth edge
					// is the only one that can be dashed, because the two extreme corners' depth
					// edges lie on the prism's outline.
					int max = left1;
					int min = left1;
					if(max < inner1){ max = inner1; }
					if(max < right1){ max = right1; }
					
					// Two comparisons per bound are enough for three values. Because the values
					// are distinct in this branch, max and min belong to two different corners and
					// the third corner is the middle one tested next.
					if(min > inner1){ min = inner1; }
					if(min > right1){ min = right1; }

					// 点Aが中間の時
					if((left1 != max) && (left1 != min))
					{					
						// A is the middle corner here. The product of the two SideOfLine results
						// is zero or negative when A and B's back copy give opposite signs, or one
						// gives zero, for the line through B and the computed corner. In that case
						// AA' and the back edges meeting at A' are dashed and B'C' stays solid;
						// otherwise every depth edge is solid and only B'C' is dashed.
						if(SideOfLine(points[1], third, points[0]) * SideOfLine(points[1], third, new Point(points[1].X + dx, points[1].Y + dy)) <= 0)
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							// Together with the calls around it this draws the front triangle
							// solid. Every branch of Draw does the same, and only back edges and
							// depth edges ever switch to dashed.
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);
							
							// ABC反対側破線							
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));							
							// B'C' is the one back edge that does not touch A', and in this branch
							// it is solid.
							dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));							

							// AA' 破線
							dt.DrawBrokenLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
						else
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側実線
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							// B'C' is the only dashed line in this branch; A'B', A'C' and all
							// three depth edges are solid.
							dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
					}
						// 点Bが中間の時
					else if((inner1 != max) && (inner1 != min))
					{
						// B is the middle corner. The test compares the side of the line through A
						// and the computed corner on which B lies with the side on which A's back
						// copy lies. A non-positive product dashes BB' and the back edges meeting
						// at B' (A'B' and B'C') and keeps A'C' solid; otherwise only A'C' is
						// dashed.
						if(SideOfLine(points[0], third, points[1]) * SideOfLine(points[0], third, new Point(points[0].X + dx, points[0].Y + dy)) <= 0)
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側破線							
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							// A'C' is the back edge not touching B', so it stays solid while the
							// two edges at B' are dashed.
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 破線
							dt.DrawBrokenLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
						else
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側実線
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							// In this branch A'C' alone is dashed, and all three depth edges are
							// solid.
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));	
						}
					}
						// 点Cが中間の時
					else 
					{
						// The computed corner C is the middle one. The test uses the line through
						// A and B and compares the side C falls on with the side of B's back copy.
						// A non-positive product dashes CC', A'C' and B'C' and keeps A'B' solid;
						// otherwise only A'B' is dashed.
						if(SideOfLine(points[0], points[1], third) * SideOfLine(points[0], points[1], new Point(points[1].X + dx, points[1].Y + dy)) <= 0)
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側破線							
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							// The two dashed back edges here are the ones meeting at C', matching
							// the dashed CC' drawn below.
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 破線
							dt.DrawBrokenLine(third, new Point(third.X + dx, third.Y + dy));
						}
						else
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側実線
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
					}
				}					
					// 線分ABが奥行き方向と平行なとき
				else if(left1 == inner1)
				{
					// AB runs parallel to the depth vector, so A', B' and the segments AA' and BB'
					// all lie on the line through A and B. The branch depends on whether the x
					// step from A to B has the same sign as dx; for example B.X - A.X = 3 and dx =
					// 3 both give +1. A zero offset makes all three cross products 0 and also
					// lands here, as does a vertical AB with dx = 0, where both signs are 0.
					if(Math.Sign(points[1].X - points[0].X) == Math.Sign(dx))
					{
						// ABC方向全部
						dt.DrawLine(points[0], points[1]);
						dt.DrawLine(points[0], third);
						dt.DrawLine(points[1], third);
						
						// ABC反対側破線						
						dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
						// A'B' is skipped because it would lie on the line through A and B. Of the
						// two remaining back edges A'C' is dashed and B'C' solid, and BB' and CC'
						// are the only depth edges drawn.
						dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

						// BB' 実線
						dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
						// CC' 実線
						dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
					}
					else
					{
						// ABC方向全部
						dt.DrawLine(points[0], points[1]);
						dt.DrawLine(points[0], third);
						dt.DrawLine(points[1], third);

						// ABC反対側実線						
						dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
						// In the opposite direction B'C' is dashed and A'C' solid, and the depth
						// edges drawn are AA' and CC', with BB' left out.
						dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
						// AA' 実線
						dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
						// CC' 実線
						dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
					}
				}
					// 線分ACが奥行き方向と平行なとき
				else if(left1 == right1)
				{
					// AC runs parallel to the depth vector, so A'C' and the depth edges from A and
					// C lie on the line through A and the computed corner. The sign test asks
					// whether the x step from A to that corner points the same way as dx.
					if(Math.Sign(third.X - points[0].X) == Math.Sign(dx))
					{
						// 手前側ABC
						dt.DrawLine(points[0], points[1]);
						dt.DrawLine(points[0], third);
						dt.DrawLine(points[1], third);

						// ABC反対側破線						
						dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
						// Here A'B' is dashed and B'C' solid, and BB' and CC' are the depth edges
						// drawn; AA' and A'C' are left out.
						dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

						// BB' 実線
						dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
						// CC' 実線
						dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
					}
					else
					{
						// ABC方向全部
						dt.DrawLine(points[0], points[1]);
						dt.DrawLine(points[0], third);
						dt.DrawLine(points[1], third);

						// ABC反対側実線						
						dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
						// In the opposite direction B'C' is dashed and A'B' solid, and AA' and BB'
						// are drawn while CC' is left out.
						dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
						// AA' 実線
						dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
						// BB' 実線
						dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
					}
				}
					// 線分BCが奥行き方向と平行なとき
				else if(right1 == inner1)
				{
					// BC runs parallel to the depth vector, so B'C' is never drawn. The sign test
					// compares the x step from the computed corner to B with dx.
					if(Math.Sign(points[1].X - third.X) == Math.Sign(dx))
					{
						// ABC方向全部
						dt.DrawLine(points[0], points[1]);
						dt.DrawLine(points[0], third);
						dt.DrawLine(points[1], third);

						// ABC反対側破線						
						dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
						// Here A'C' is dashed and A'B' solid, and AA' and BB' are drawn; CC' is
						// left out.
						dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));

						// AA' 実線
						dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
						// BB' 実線
						dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
					}
					else
					{
						// ABC方向全部
						dt.DrawLine(points[0], points[1]);
						dt.DrawLine(points[0], third);
						dt.DrawLine(points[1], third);

						// ABC反対側実線						
						dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
						// In the opposite direction A'B' is dashed and A'C' solid, and AA' and CC'
						// are drawn with BB' left out.
						dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							
						// AA' 実線
						dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
						// CC' 実線
						dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
					}
				}
			}
			// 3点まだの場合
			else
			{
				// 2点まで取得していて,3点目が取得されていない時
				if(counter == 1)
				{
					// With one point fixed, the moving cursor stands in for the second point, so
					// the user sees the front triangle TrianglePoint would give before clicking.
					// Any counter value other than 1 or 2 draws nothing while the shape is
					// incomplete.
					Point three = TrianglePoint(points[0], currentPoint);
					dt.DrawLine(points[0], currentPoint);
					dt.DrawLine(points[0], three);
					dt.DrawLine(currentPoint, three);

				}
					// 3点指定中の場合
				else if(counter == 2)
				{
					// With two points fixed the front triangle is final, and currentPoint plays
					// the role of points[2]. Everything below repeats the finished-prism case
					// analysis line for line, so a change to the edge rules must be made here, in
					// the finished branch and in SVGDraw.
					Point third = TrianglePoint(points[0], points[1]);
					
					// 第3の点から直線を下ろす
					Point center = TriangleCenterPoint(points[0], points[1], third);
					// The live depth vector runs from the centre to the cursor. As the mouse
					// moves, the cross products and therefore the chosen branch can change from
					// one repaint to the next.
					int dx = currentPoint.X - center.X;
					int dy = currentPoint.Y - center.Y;
				
					// 点Aの射影
					int left1 = dx * points[0].Y - dy * points[0].X;
					// 点Bの射影
					int inner1 = dx * points[1].Y - dy * points[1].X;
					// 点Cの射影
					int right1 = dx * third.Y - dy * third.X;
				
					// どの辺も奥行き方向と平行ではない時
					if((left1 != inner1) && (left1 != right1) && (inner1 != right1))
					{
						// Same middle-corner selection as for a finished prism, now based on the
						// cursor offset.
						int max = left1;
						int min = left1;
						if(max < inner1){ max = inner1; }
						if(max < right1){ max = right1; }
					
						if(min > inner1){ min = inner1; }
						if(min > right1){ min = right1; }

						// 点Aが中間の時
						if((left1 != max) && (left1 != min))
						{
							// A-middle test with the cursor offset: a non-positive product dashes
							// AA', A'B' and A'C'; otherwise only B'C' is dashed.
							if(SideOfLine(points[1], third, points[0]) * SideOfLine(points[1], third, new Point(points[1].X+dx, points[1].Y+dy)) <= 0)
							{
								// ABC方向全部
								dt.DrawLine(points[0], points[1]);
								dt.DrawLine(points[0], third);
								dt.DrawLine(points[1], third);

								// ABC反対側破線
								dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
								dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
								dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
								// AA' 破線
								dt.DrawBrokenLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
								// BB' 実線
								dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
								// CC' 実線
								dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));	
							}
							else
							{
								// ABC方向全部
								dt.DrawLine(points[0], points[1]);
								dt.DrawLine(points[0], third);
								dt.DrawLine(points[1], third);

								// ABC反対側実線
								dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
								dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
								dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

								// AA' 実線
								dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
								// BB' 実線
								dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
								// CC' 実線
								dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));		
							}
						}
							// 点Bが中間の時
						else if((inner1 != max) && (inner1 != min))
						{
							// B-middle test: a non-positive product dashes BB', A'B' and B'C';
							// otherwise only A'C' is dashed.
							if(SideOfLine(points[0], third, points[1]) * SideOfLine(points[0], third, new Point(points[0].X + dx, points[0].Y + dy)) <= 0)
							{
								// ABC方向全部
								dt.DrawLine(points[0], points[1]);
								dt.DrawLine(points[0], third);
								dt.DrawLine(points[1], third);

								// ABC反対側破線
								dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
								dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
								dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
								// AA' 実線
								dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
								// BB' 破線
								dt.DrawBrokenLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
								// CC' 実線
								dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));	
							}
							else
							{
								// ABC方向全部
								dt.DrawLine(points[0], points[1]);
								dt.DrawLine(points[0], third);
								dt.DrawLine(points[1], third);

								// ABC反対側実線
								dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
								dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
								dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

								// AA' 実線
								dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
								// BB' 実線
								dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
								// CC' 実線
								dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));	
							}
						}
							// 点Cが中間の時
						else 
						{
							// C-middle test: a non-positive product dashes CC', A'C' and B'C';
							// otherwise only A'B' is dashed.
							if(SideOfLine(points[0], points[1], third) * SideOfLine(points[0], points[1], new Point(points[1].X + dx, points[1].Y + dy)) <= 0)
							{
								// ABC方向全部
								dt.DrawLine(points[0], points[1]);
								dt.DrawLine(points[0], third);
								dt.DrawLine(points[1], third);

								// ABC反対側破線
								dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
								dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
								dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
								// AA' 実線
								dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
								// BB' 実線
								dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
								// CC' 破線
								dt.DrawBrokenLine(third, new Point(third.X + dx, third.Y + dy));
							}
							else
							{
								// ABC方向全部
								dt.DrawLine(points[0], points[1]);
								dt.DrawLine(points[0], third);
								dt.DrawLine(points[1], third);

								// ABC反対側実線
								dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
								dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
								dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

								// AA' 実線
								dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
								// BB' 実線
								dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
								// CC' 実線
								dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));	
							}
						}
					}					
						// 線分ABが奥行き方向と平行なとき
					else if(left1 == inner1)
					{
						// AB is parallel to the cursor offset, so A'B' is never drawn, and the
						// x-direction sign test picks which of AA' and BB' is left out.
						if(Math.Sign(points[1].X - points[0].X) == Math.Sign(dx))
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側破線						
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
						else
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側実線						
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
					}
						// 線分ACが奥行き方向と平行なとき
					else if(left1 == right1)
					{
						// AC is parallel to the cursor offset, so A'C' is never drawn, and the
						// sign test picks which of AA' and CC' is left out.
						if(Math.Sign(third.X - points[0].X) == Math.Sign(dx))
						{
							// 手前側ABC
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側破線								
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));

							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
						else
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側実線						
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawBrokenLine(new Point(points[1].X + dx, points[1].Y + dy), new Point(third.X + dx, third.Y + dy));
							
							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
						}
					}
						// 線分BCが奥行き方向と平行なとき
					else if(right1 == inner1)					
					{
						// BC is parallel to the cursor offset, so B'C' is never drawn, and the
						// sign test picks which of BB' and CC' is left out.
						if(Math.Sign(points[1].X - third.X) == Math.Sign(dx))
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側破線						
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));

							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// BB' 実線
							dt.DrawLine(points[1], new Point(points[1].X + dx, points[1].Y + dy));
						}
						else
						{
							// ABC方向全部
							dt.DrawLine(points[0], points[1]);
							dt.DrawLine(points[0], third);
							dt.DrawLine(points[1], third);

							// ABC反対側実線						
							dt.DrawBrokenLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(points[1].X + dx, points[1].Y + dy));
							dt.DrawLine(new Point(points[0].X + dx, points[0].Y + dy), new Point(third.X + dx, third.Y + dy));
							
							// AA' 実線
							dt.DrawLine(points[0], new Point(points[0].X + dx, points[0].Y + dy));
							// CC' 実線
							dt.DrawLine(third, new Point(third.X + dx, third.Y + dy));
						}
					}
				}
			}
		}	

		/// <summary>
		/// Writes the finished prism as SVG: an outer g element holding a defs block with the three
		/// input points, then one line element per drawn edge. Dashed edges carry stroke-dasharray
		/// 4 4, the SVG counterpart of DrawBrokenLine, and each branch below makes the same solid
		/// or dashed choice as the matching branch of Draw.
		/// </summary>
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			// An unfinished prism writes nothing, not even the g element, so no element is left
			// open.
			if(HasCompleted())
			{
				// 三角柱の基本情報であるdefs要素を先に書き込む
				SVGWriter.WriteStartElement("g");
				// The defs block stores the raw inputs rather than the derived corners; the
				// corners follow from them by repeating the TrianglePoint and TriangleCenterPoint
				// derivation.
				SVGWriter.WriteStartElement("defs");
				SVGWriter.WriteStartElement("shape");
				SVGWriter.WriteStartElement("type");
				// This lowercase string is the only value in the output that names the kind of
				// shape; the point elements after it do not say which shape they belong to.
				SVGWriter.WriteString("triangularprismdrawer");               
				SVGWriter.WriteEndElement();
				// Each point becomes a child element holding x and y elements, with the
				// coordinates written as integer text.
				SVGWriter.WriteStartElement("FirstPoint");
					SVGWriter.WriteStartElement("x");
					SVGWriter.WriteString(points[0].X.ToString());
					SVGWriter.WriteEndElement();
					SVGWriter.WriteStartElement("y");
					SVGWriter.WriteString(points[0].Y.ToString());
					SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("SecondPoint");
					SVGWriter.WriteStartElement("x");
					SVGWriter.WriteString(points[1].X.ToString());
					SVGWriter.WriteEndElement();
					SVGWriter.WriteStartElement("y");
					SVGWriter.WriteString(points[1].Y.ToString());
					SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("ThirdPoint");
					SVGWriter.WriteStartElement("x");
					// ThirdPoint records points[2], the depth point, not the computed front
					// corner.
					SVGWriter.WriteString(points[2].X.ToString());
					SVGWriter.WriteEndElement();
					SVGWriter.WriteStartElement("y");
					SVGWriter.WriteString(points[2].Y.ToString());
					SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				// These two calls close shape and then defs. The outer g stays open, so the line
				// elements that follow become its children.
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				// defs要素終わり	

				// 第3の点
				Point third = TrianglePoint(points[0], points[1]);
				Point center = TriangleCenterPoint(points[0], points[1], third);
				// The offset and the cross products are derived exactly as in Draw, so for the
				// same points the SVG output and the screen drawing take the same branch.
				int dx = points[2].X - center.X;
				int dy = points[2].Y - center.Y;	

				// 点Aの射影
				int left1 = dx * points[0].Y - dy * points[0].X;
				// 点Bの射影
				int inner1 = dx * points[1].Y - dy * points[1].X;
				// 点Cの射影
				int right1 = dx * third.Y - dy * third.X;


				// 線分 points[0] , points[1] を全体を通して書き込む
				SVGWriter.WriteStartElement("line");
				// The three front edges are written first and always solid; none of them gets a
				// stroke-dasharray attribute.
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width", "1");
				SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
				SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
				SVGWriter.WriteAttributeString("x2", points[1].X.ToString());
				SVGWriter.WriteAttributeString("y2", points[1].Y.ToString());
				SVGWriter.WriteEndElement();				

				// 線分 points[0] , third を全体を通して書き込む
				SVGWriter.WriteStartElement("line");
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width", "1");
				SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
				SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
				SVGWriter.WriteAttributeString("x2", third.X.ToString());
				SVGWriter.WriteAttributeString("y2", third.Y.ToString());
				SVGWriter.WriteEndElement();
			
				// 線分 points[1] , third を全体を通して書き込む
				SVGWriter.WriteStartElement("line");
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width", "1");
				SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
				SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
				SVGWriter.WriteAttributeString("x2", third.X.ToString());
				SVGWriter.WriteAttributeString("y2", third.Y.ToString());
				SVGWriter.WriteEndElement();

				// どの辺も奥行き方向と平行ではない時
				if(left1 != inner1 && left1 != right1 && inner1 != right1)
				{
					// Middle-corner selection as in Draw: with three distinct values, the one that
					// is neither largest nor smallest names the corner whose depth edge may be
					// hidden.
					int max = left1;
					int min = left1;
					if(max < inner1){ max = inner1; }
					if(max < right1){ max = right1; }
					
					if(min > inner1){ min = inner1; }
					if(min > right1){ min = right1; }

					// 点Aが中間の時
					if((left1 != max) && (left1 != min))
					{					
						// A-middle case: a non-positive product dashes A'B', A'C' and AA';
						// otherwise only B'C' is dashed. Every line element repeats the same fill,
						// stroke and width attributes.
						if(SideOfLine(points[1], third, points[0]) * SideOfLine(points[1], third, new Point(points[1].X + dx, points[1].Y + dy)) <= 0)
						{
							// 反対側の三角形
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");								
							// A dash pattern of 4 4 alternates four units of stroke with four of
							// gap. It is the only attribute that sets a hidden edge apart from a
							// visible one in this output.
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							// Back-edge endpoints are computed inline as corner plus offset, the
							// same points Draw builds with new Point.
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();
						
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// AA' 破線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[0].Y + dy).ToString());
							SVGWriter.WriteEndElement();							

							// BB' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// CC' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", third.X.ToString());
							SVGWriter.WriteAttributeString("y1", third.Y.ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();
						}
						else
						{
							// 反対側の三角形
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");								
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");								
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");								
							SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// AA' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[0].Y + dy).ToString());
							SVGWriter.WriteEndElement();
	
							// BB' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// CC' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("x1", third.X.ToString());
							SVGWriter.WriteAttributeString("y1", third.Y.ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();
						}
					}
					// 点Bが中間の時
					else if((inner1 != max) && (inner1 != min))
					{
						// B-middle case: a non-positive product dashes A'B', B'C' and BB';
						// otherwise only A'C' is dashed.
						if(SideOfLine(points[0], third, points[1]) * SideOfLine(points[0], third, new Point(points[0].X + dx, points[0].Y + dy)) <= 0)
						{
							// 反対側の三角形
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");								
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// AA' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[0].Y + dy).ToString());
							SVGWriter.WriteEndElement();
	
							// BB' 破線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");							
							SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();							

							// CC' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", third.X.ToString());
							SVGWriter.WriteAttributeString("y1", third.Y.ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();
						}
						else
						{
							// 反対側の三角形
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");								
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");								
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// AA' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[0].Y + dy).ToString());
							SVGWriter.WriteEndElement();
	
							// BB' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// CC' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", third.X.ToString());
							SVGWriter.WriteAttributeString("y1", third.Y.ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();
						}
					}					
					// 点Cが中間の時
					else
					{
						// C-middle case: a non-positive product dashes A'C', B'C' and CC';
						// otherwise only A'B' is dashed.
						if(SideOfLine(points[0], points[1], third) * SideOfLine(points[0], points[1], new Point(points[1].X + dx, points[1].Y + dy)) <= 0)
						{
							// 反対側の三角形
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
							SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// AA' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[0].Y + dy).ToString());
							SVGWriter.WriteEndElement();
	
							// BB' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// CC' 破線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");							
							SVGWriter.WriteAttributeString("x1", third.X.ToString());
							SVGWriter.WriteAttributeString("y1", third.Y.ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();
						}
						else
						{
							// 反対側の三角形
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");								
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");
							SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// AA' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[0].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[0].Y + dy).ToString());
							SVGWriter.WriteEndElement();
	
							// BB' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
							SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
							SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
							SVGWriter.WriteEndElement();

							// CC' 実線
							SVGWriter.WriteStartElement("line");
							SVGWriter.WriteAttributeString("fill","none");
							SVGWriter.WriteAttributeString("stroke","black");
							SVGWriter.WriteAttributeString("stroke-width", "1");							
							SVGWriter.WriteAttributeString("x1", third.X.ToString());
							SVGWriter.WriteAttributeString("y1", third.Y.ToString());
							SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
							SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
							SVGWriter.WriteEndElement();
						}
					}
				}					
				// 線分ABが奥行き方向と平行なとき
				else if(left1 == inner1)
				{
					// AB parallel: four lines are written and A'B' is left out. The x-direction
					// sign test decides whether A'C' or B'C' is dashed and whether BB' or AA' is
					// written.
					if(Math.Sign(points[1].X - points[0].X) == Math.Sign(dx))
					{
						// 反対側の三角形: A'C' dashed, as in Draw
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");							
						SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");							
						SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y+dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", third.X.ToString());
						SVGWriter.WriteAttributeString("y1", third.Y.ToString());
						SVGWriter.WriteAttributeString("x2", (third.X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y+dy).ToString());
						SVGWriter.WriteEndElement();
					}
					else
					{
						// 反対側の三角形
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");							
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");							
						SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");							
						SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[0].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[0].Y+dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", third.X.ToString());
						SVGWriter.WriteAttributeString("y1", third.Y.ToString());
						SVGWriter.WriteAttributeString("x2", (third.X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y+dy).ToString());
						SVGWriter.WriteEndElement();
					}
				}				
				// 線分ACが奥行き方向と平行なとき
				else if(left1 == right1)
				{
					// AC parallel: A'C' is left out. When the x step from A to the computed corner
					// matches dx, A'B' is dashed and AA' left out; otherwise B'C' is dashed and
					// CC' left out.
					if(Math.Sign(third.X - points[0].X) == Math.Sign(dx))
					{
						// 反対側の三角形
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");							
						SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y+dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("x1", third.X.ToString());
						SVGWriter.WriteAttributeString("y1", third.Y.ToString());
						SVGWriter.WriteAttributeString("x2", (third.X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y+dy).ToString());
						SVGWriter.WriteEndElement();
					}
					else
					{
						// 反対側の三角形
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[1].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[0].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[0].Y+dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y+dy).ToString());
						SVGWriter.WriteEndElement();
					}
				}
				// 線分BCが奥行き方向と平行なとき
				else if(right1 == inner1)					
				{
					// BC parallel: B'C' is left out. When the x step from the computed corner to B
					// matches dx, A'C' is dashed and CC' left out; otherwise A'B' is dashed and
					// BB' left out.
					if(Math.Sign(points[1].X - third.X) == Math.Sign(dx))
					{
						// 反対側の三角形
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");						
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[0].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[0].Y+dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", points[1].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[1].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y+dy).ToString());
						SVGWriter.WriteEndElement();
					}
					else
					{
						// 反対側の三角形
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");
						SVGWriter.WriteAttributeString("stroke-dasharray", "4 4");
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (points[1].X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[1].Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", (points[0].X + dx).ToString());
						SVGWriter.WriteAttributeString("y1", (points[0].Y + dy).ToString());
						SVGWriter.WriteAttributeString("x2", (third.X + dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y + dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", points[0].X.ToString());
						SVGWriter.WriteAttributeString("y1", points[0].Y.ToString());
						SVGWriter.WriteAttributeString("x2", (points[0].X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (points[0].Y+dy).ToString());
						SVGWriter.WriteEndElement();

						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width", "1");						
						SVGWriter.WriteAttributeString("x1", third.X.ToString());
						SVGWriter.WriteAttributeString("y1", third.Y.ToString());
						SVGWriter.WriteAttributeString("x2", (third.X+dx).ToString());
						SVGWriter.WriteAttributeString("y2", (third.Y+dy).ToString());
						SVGWriter.WriteEndElement();
					}
				}	
				// Closes the g element opened before defs, after every edge line has been written.
				// This runs only on the completed path, the same path that opened it.
				SVGWriter.WriteEndElement();	
				// 図形要素をすべて書き込んだはず(多分)
			}
		}
	}
}

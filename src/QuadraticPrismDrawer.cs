/*
 * Draws a box-like prism from three points: the first two give a rectangle through
 * GetRectanglePoint, and the third gives the center to which a copy of that rectangle is shifted.
 * GetDrawArea, GetDrawPoint, Draw and SVGDraw each rebuild both rectangles from points on every
 * call. The shift is the third point minus the integer average of the four corners. Draw and
 * SVGDraw first call FindInvisiblePoint, which sets the shared InvisiblePoint field by testing
 * each corner-to-corner connector against the second rectangle's far edges. They then dash the
 * lines that meet that corner and draw the rest solid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.Windows.Forms;

namespace Draw2
{
	/// <summary>
	/// QuadraticPrismDrawerクラスはQuadraticPrism（角柱)を操作するクラスである.
	/// </summary>
	class QuadraticPrismDrawer : ThreeDimensionDrawer
	{
		// 隠れる点
		private Point InvisiblePoint;

		// パラメータなしコンストラクタ
		public QuadraticPrismDrawer()
		{
		}

		// 3つの点を指定するコンストラクタ
		public QuadraticPrismDrawer(Point p1, Point p2, Point p3) : base(p1, p2, p3)
		{
		}

		/// <summary>
		/// IsConcided関数は点p1と点p2が同じ点であるかを判断する
		/// p1,p2: 終点の座標
		/// </summary>
		private bool IsConcided(Point p1,Point p2){
			// Squared distances are compared, so no square root is taken: points (0,0) and (1,1)
			// give 2, which counts as the same point only when 2 is below twice
			// MathUtil.GetAllowance(). The result drives the endpoint overrides in BetweenLine.
			if(Math.Pow(p1.X - p2.X,2.0) + Math.Pow(p1.Y - p2.Y,2.0) < 2 * MathUtil.GetAllowance()){
				// 2つの点が極めて近いので、同じみだと判定
				return true;
			}
			return false;
		}

		/// <summary>
		/// BetweenLine関数は点testはp1とp2で定める線分の間にあるかを判断する
		/// p1,p2: 始点と終点の座標
		/// test：テスト点
		/// </summary>
		private bool BetweenLine(Point p1,Point p2,Point test){
			// Only the bounding box of p1 and p2 is tested, not whether test lies on the line
			// itself. On an axis, test is out of range when it is beyond both ends, because then
			// both differences share a sign and their product is positive. For p1=(0,0) and
			// p2=(10,0), test (5,0) gives an X product of -25 and a Y product of 0, so the result
			// is true. Test (5,3) gives a Y product of 9, so the result is false.
			bool Between = true;
			// ２つの座標のX座標比較
			if((p1.X - test.X) * (p2.X - test.X) > 0) Between = false;
			// ２つの座標のY座標比較
			if((p1.Y - test.Y) * (p2.Y - test.Y) > 0) Between = false;
			// A point within the IsConcided tolerance of either end counts as between even when
			// rounding has put it just outside the box, so a crossing at a corner is still
			// accepted.
			if(this.IsConcided(p1,test)) Between = true;
			if(this.IsConcided(p2,test)) Between = true;
			return Between;
		}

		/// <summary>
		/// IntersectPoint関数は線分p1p2と線分p3p4の交差した点の座標を返す
		/// p1,p2: 第一線分の始点と終点の座標
		/// p3,p4: 第二線分の始点と終点の座標
		/// </summary>
		private Point IntersectPoint(Point p1,Point p2,Point p3,Point p4){
			// Each segment becomes a line a*x + b*y + c = 0, and d, e and f do the same for p3p4.
			// Substituting p1 gives (y2-y1)x1 + (x1-x2)y1 + x2y1 - y2x1 = 0, so both p1 and p2
			// satisfy it.
			double a = p2.Y - p1.Y;
			double b = p1.X - p2.X;
			double c = p2.X * p1.Y - p2.Y * p1.X;
			double d = p4.Y - p3.Y;
			double e = p3.X - p4.X;
			double f = p4.X * p3.Y - p4.Y * p3.X;
			// g is the determinant of the two lines. When it is zero the lines are parallel or the
			// same and have no single crossing, so the (-1,-1) marker that callers compare against
			// is returned.
			double g = a * e - d * b;
			if(g == 0.0) return new Point(-1,-1);
			// Cramer's rule solves the two line equations. For p1=(0,0), p2=(10,10), p3=(0,10) and
			// p4=(10,0): a=10, b=-10, c=0, d=-10, e=-10, f=100 and g=-200. That gives
			// x=-1000/-200=5 and y=-1000/-200=5, so the crossing is (5,5).
			double x = ( f * b - c * e ) / g;
			double y = ( c * d - f * a ) / g;
			// Rounding to whole pixels can move the crossing slightly off a segment's end, which
			// is why BetweenLine needs the IsConcided tolerance.
			int px = (int)Math.Round(x);
			int py = (int)Math.Round(y);
			// The check below requires the crossing to lie on segment p3p4. For p1p2 it also
			// accepts a crossing beyond p2, when p2 lies between p1 and the crossing. In effect
			// p1p2 acts as a ray that starts at p1 and runs through p2 and onward.
			Point tmpPoint = new Point(px,py);	// 実数の交差点
			// 交差点は線分p1p2とp3p4の範囲内であるかを判定する
			if(this.BetweenLine(p3,p4,tmpPoint) && (this.BetweenLine(p1,p2,tmpPoint) || this.BetweenLine(p1,tmpPoint,p2))){
				// 交差点は線分p1p2とp3p4の範囲内である場合、その座標を返す
				return tmpPoint;
			}
			// 交差点は線分p1p2とp3p4の範囲内にないで、[-1][-1]を返す
			return new Point(-1,-1);
		}

		/// <summary>
		/// FindInvisiblePoint関数は原始点と移動した点を利用し, 
		/// 隠れる点を見つける
		/// </summary>
		private void FindInvisiblePoint(Point[] TopPointFirst, Point[] TopPointSecond){
			// For each index i, the connector runs from second-rectangle corner i through
			// first-rectangle corner i and beyond. It is tested against the two edges of the
			// second rectangle that do not touch corner i. For i=0 these are edges 1-2 and 2-3,
			// for i=1 edges 0-3 and 3-2, for i=2 edges 0-1 and 0-3, and for i=3 edges 0-1 and 1-2.
			Point p1 = new Point(), p2 = new Point(), p3 = new Point(), p4 = new Point(), cross1, cross2;
			// Both arrays need at least four corners in matching order, since corner i of one is
			// paired with corner i of the other.
			for(int i = 0; i < 4; i++){
				if(i == 0){
					p1 = TopPointSecond[1];
					p2 = TopPointSecond[2];
					p3 = TopPointSecond[2];
					p4 = TopPointSecond[3];
				}else if(i == 1){
					p1 = TopPointSecond[0];
					p2 = TopPointSecond[3];
					p3 = TopPointSecond[3];
					p4 = TopPointSecond[2];
				}else if(i == 2){
					p1 = TopPointSecond[0];
					p2 = TopPointSecond[1];
					p3 = TopPointSecond[0];
					p4 = TopPointSecond[3];
				}else if(i == 3){
					p1 = TopPointSecond[0];
					p2 = TopPointSecond[1];
					p3 = TopPointSecond[1];
					p4 = TopPointSecond[2];
				}
				// 第一直線との交差点
				cross1 = this.IntersectPoint(TopPointSecond[i],TopPointFirst[i],p1,p2);
				// 第二直線との交差点
				cross2 = this.IntersectPoint(TopPointSecond[i],TopPointFirst[i],p3,p4);
				// A crossing with either far edge means the connector passes through the second
				// rectangle, and the first corner is marked as the one whose lines are dashed.
				// Only a crossing writes the field, and a later index overwrites an earlier one,
				// so the highest crossing index wins.
				if(!cross1.Equals(new Point(-1,-1)) || !cross2.Equals(new Point(-1,-1))){
					// 隠れる点を見つけた場合
					InvisiblePoint = TopPointFirst[i];
				}
			}
		}

		/// <summary>
		/// GetDrawArea関数は再描画の必要がある領域を得る.
		/// </summary>
		public override Rectangle GetDrawArea()
		{
			if(HasCompleted()){
				Point[] TopPointFirst = GetRectanglePoint(points[0],points[1]);
				// Center uses integer division. Corners (0,0), (10,0), (10,20) and (0,20) give a
				// center of (5,10). With points[2]=(15,5), every corner moves by (10,-5), so the
				// second rectangle spans (10,-5) to (20,15).
				Point Center = new Point((TopPointFirst[0].X + TopPointFirst[1].X + TopPointFirst[2].X + TopPointFirst[3].X) / 4,
					(TopPointFirst[0].Y + TopPointFirst[1].Y + TopPointFirst[2].Y + TopPointFirst[3].Y) / 4);
				Point[] TopPointSecond = new Point[4];
				for(int d = 0; d < 4; d++){
					// 移動した後の点座標
					TopPointSecond[d] = new Point(TopPointFirst[d].X + points[2].X - Center.X, TopPointFirst[d].Y + points[2].Y - Center.Y);
				}

				// The bounds start at ±10000 and are narrowed over all eight corners of both
				// rectangles. The connectors join those corners, so they also fall inside the box.
				// With the example above the result covers x 0..20 and y -5..20, a 20 by 25
				// rectangle.
				int XMin = 10000, YMin = 10000, XMax = -10000, YMax = -10000;
				for(int i = 0; i < 4; i++){
					if(XMin > TopPointSecond[i].X) XMin = TopPointSecond[i].X;
					if(YMin > TopPointSecond[i].Y) YMin = TopPointSecond[i].Y;
					if(XMax < TopPointSecond[i].X) XMax = TopPointSecond[i].X;
					if(YMax < TopPointSecond[i].Y) YMax = TopPointSecond[i].Y;
					if(XMin > TopPointFirst[i].X) XMin = TopPointFirst[i].X;
					if(YMin > TopPointFirst[i].Y) YMin = TopPointFirst[i].Y;
					if(XMax < TopPointFirst[i].X) XMax = TopPointFirst[i].X;
					if(YMax < TopPointFirst[i].Y) YMax = TopPointFirst[i].Y;
				}
				// Width and height are max minus min, so the right and bottom edges fall on the
				// outermost corners.
				return new Rectangle(XMin,YMin,XMax - XMin,YMax - YMin);
			}else{
				// An unfinished prism reports a zero-size area at the origin.
				return new Rectangle(0,0,0,0);
			}
		}

		/// <summary>
		/// GetDrawPoint関数は描く点を得る
		/// </summary>
		public override Queue GetDrawPoint()
		{
			// An unfinished prism yields an empty queue, so no points are given until all three
			// are placed.
			if(HasCompleted()){
				Point[] TopPointFirst = GetRectanglePoint(points[0],points[1]);
				Point[] TopPointSecond = new Point[4];
				Point diff = new Point();
				// diff is the same shift the other methods compute through Center: points[2] minus
				// the integer average of the four corners.
				diff.X = points[2].X - (TopPointFirst[0].X + TopPointFirst[1].X + TopPointFirst[2].X + TopPointFirst[3].X) / 4;
				diff.Y = points[2].Y - (TopPointFirst[0].Y + TopPointFirst[1].Y + TopPointFirst[2].Y + TopPointFirst[3].Y) / 4;
				for(int i = 0; i < 4; i++){
					// 移動した後の点座標
					TopPointSecond[i] = TopPointFirst[i];
					// Point is a struct, so the copy made on the line above can be moved without
					// changing TopPointFirst.
					TopPointSecond[i].X += diff.X;
					TopPointSecond[i].Y += diff.Y;
				}
				// Read in order as one path, the 16 points are F0 F1 F2 F3 F0, S0 S1 S2 S3 S0 S1,
				// then F1 F2 S2 S3 F3, where F is the first rectangle and S the second.
				// Consecutive pairs cover all eight rectangle edges and the four connectors F0-S0,
				// S1-F1, F2-S2 and S3-F3. The edges F1-F2, S0-S1 and S2-S3 are traced twice.
				Queue PointQueue = new Queue();
				// 描く点はキューに入れる
				// 第一四角形
				PointQueue.Enqueue(TopPointFirst[0]);
				PointQueue.Enqueue(TopPointFirst[1]);
				PointQueue.Enqueue(TopPointFirst[2]);
				PointQueue.Enqueue(TopPointFirst[3]);
				PointQueue.Enqueue(TopPointFirst[0]);
				// 第二四角形
				PointQueue.Enqueue(TopPointSecond[0]);
				PointQueue.Enqueue(TopPointSecond[1]);
				PointQueue.Enqueue(TopPointSecond[2]);
				PointQueue.Enqueue(TopPointSecond[3]);
				PointQueue.Enqueue(TopPointSecond[0]);
				// Repeating S1 after S0 lets the path go on to the S1-F1 connector without a jump.
				PointQueue.Enqueue(TopPointSecond[1]);
				// 第一四角形と第二四角形の接続線
				PointQueue.Enqueue(TopPointFirst[1]);
				PointQueue.Enqueue(TopPointFirst[2]);
				PointQueue.Enqueue(TopPointSecond[2]);
				PointQueue.Enqueue(TopPointSecond[3]);
				PointQueue.Enqueue(TopPointFirst[3]);
				return PointQueue;
			}else{
				// 描く点がない
				return new Queue();
			}
		}

		/// <summary>
		/// NumberOfTop関数は角柱の描く点の数を返す
		/// </summary>
		public override int NumberOfTop(){
			// This equals the number of points GetDrawPoint enqueues for a finished prism.
			return 16;
		}

		/// <summary>
		/// NewShapeDrawer関数はShapeDrawerの関数をオーバーライドする.
		/// </summary>
		public override ShapeDrawer NewShapeDrawer(){
			// The new drawer is built with the parameterless constructor, so none of this
			// instance's points are carried over.
			return new QuadraticPrismDrawer();
		}

		/// <summary>
		/// Draw関数は角柱を描く
		/// </summary>
		public override void Draw(DrawTarget dt){
			// A finished prism is drawn from its three stored points. An unfinished one is
			// previewed with currentPoint in place of the point not yet stored.
			if(HasCompleted()){
				// 角柱のオブジェクトが完成した場合
				Point[] TopPointFirst = GetRectanglePoint(points[0],points[1]);
				// 矩形の中心を求める
				Point Center = new Point((TopPointFirst[0].X + TopPointFirst[1].X + TopPointFirst[2].X + TopPointFirst[3].X) / 4,
										(TopPointFirst[0].Y + TopPointFirst[1].Y + TopPointFirst[2].Y + TopPointFirst[3].Y) / 4);
				// 移動した後の点座標
				Point[] TopPointSecond = new Point[4];
				// This is the same shift as in GetDrawArea, so the drawn lines stay inside the
				// area it reports.
				for(int d = 0; d < 4; d++){
					TopPointSecond[d] = new Point(TopPointFirst[d].X + points[2].X - Center.X, TopPointFirst[d].Y + points[2].Y - Center.Y);
				}

				// 隠れる点を調べる
				FindInvisiblePoint(TopPointFirst,TopPointSecond);

				// 描く点
				if(TopPointFirst[0].Equals(InvisiblePoint)){
					// FindInvisiblePoint must run before these comparisons, because they read the
					// InvisiblePoint field it sets. The two first-rectangle edges that meet the
					// hidden corner are dashed and the other two are solid; for corner 0 these are
					// edges 0-1 and 0-3.
					dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[1]);
					dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[3]);
					dt.DrawLine(TopPointFirst[1],TopPointFirst[2]);
					dt.DrawLine(TopPointFirst[2],TopPointFirst[3]);
				}else if(TopPointFirst[1].Equals(InvisiblePoint)){
					dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[1]);
					dt.DrawBrokenLine(TopPointFirst[1],TopPointFirst[2]);
					dt.DrawLine(TopPointFirst[0],TopPointFirst[3]);
					dt.DrawLine(TopPointFirst[2],TopPointFirst[3]);
				}else if(TopPointFirst[2].Equals(InvisiblePoint)){
					dt.DrawBrokenLine(TopPointFirst[1],TopPointFirst[2]);
					dt.DrawBrokenLine(TopPointFirst[3],TopPointFirst[2]);
					dt.DrawLine(TopPointFirst[0],TopPointFirst[3]);
					dt.DrawLine(TopPointFirst[0],TopPointFirst[1]);
				}else if(TopPointFirst[3].Equals(InvisiblePoint)){
					dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[3]);
					dt.DrawBrokenLine(TopPointFirst[2],TopPointFirst[3]);
					dt.DrawLine(TopPointFirst[1],TopPointFirst[2]);
					dt.DrawLine(TopPointFirst[1],TopPointFirst[0]);
				}
				// 第二四角形
				dt.DrawPolygon(TopPointSecond);
				// 第一四角形の頂点と第二四角形の頂点の線
				for(int i = 0; i < 4; i++){
					// Only the connector from the hidden corner is dashed.
					if(!TopPointFirst[i].Equals(InvisiblePoint))	dt.DrawLine(TopPointFirst[i],TopPointSecond[i]);
					else dt.DrawBrokenLine(TopPointFirst[i],TopPointSecond[i]);
				}
			}else{
				// ドキュメントな表示のようにする
				if(this.counter == 1){
					// When counter is 1, only a rectangle from points[0] to currentPoint is drawn.
					// Counter values other than 1 and 2 draw nothing.
					Point[] TopPointFirst = this.GetRectanglePoint(points[0],this.currentPoint);
					dt.DrawPolygon(TopPointFirst);
				}else if(this.counter == 2){
					// When counter is 2, the whole prism is previewed with currentPoint as the
					// second rectangle's center. The hidden-corner test therefore runs on every
					// preview draw and overwrites InvisiblePoint.
					Point[] TopPointFirst = GetRectanglePoint(points[0],points[1]);
					// 矩形の中心を計算する
					Point Center = new Point((TopPointFirst[0].X + TopPointFirst[1].X + TopPointFirst[2].X + TopPointFirst[3].X) / 4,
											(TopPointFirst[0].Y + TopPointFirst[1].Y + TopPointFirst[2].Y + TopPointFirst[3].Y) / 4);
					// 移動した後の点座標
					Point[] TopPointSecond = new Point[4];
					for(int d = 0; d < 4; d++){
						// This is the same shift as in the finished case, with currentPoint in
						// place of points[2].
						TopPointSecond[d] = new Point(TopPointFirst[d].X + this.currentPoint.X - Center.X, TopPointFirst[d].Y + this.currentPoint.Y - Center.Y);
					}

					// 隠れる点を調べる
					FindInvisiblePoint(TopPointFirst,TopPointSecond);

					// 描く点
					if(TopPointFirst[0].Equals(InvisiblePoint)){
						dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[1]);
						dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[3]);
						dt.DrawLine(TopPointFirst[1],TopPointFirst[2]);
						dt.DrawLine(TopPointFirst[2],TopPointFirst[3]);
					}else if(TopPointFirst[1].Equals(InvisiblePoint)){
						dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[1]);
						dt.DrawBrokenLine(TopPointFirst[1],TopPointFirst[2]);
						dt.DrawLine(TopPointFirst[0],TopPointFirst[3]);
						dt.DrawLine(TopPointFirst[2],TopPointFirst[3]);
					}else if(TopPointFirst[2].Equals(InvisiblePoint)){
						dt.DrawBrokenLine(TopPointFirst[1],TopPointFirst[2]);
						dt.DrawBrokenLine(TopPointFirst[3],TopPointFirst[2]);
						dt.DrawLine(TopPointFirst[0],TopPointFirst[3]);
						dt.DrawLine(TopPointFirst[0],TopPointFirst[1]);
					}else if(TopPointFirst[3].Equals(InvisiblePoint)){
						dt.DrawBrokenLine(TopPointFirst[0],TopPointFirst[3]);
						dt.DrawBrokenLine(TopPointFirst[2],TopPointFirst[3]);
						dt.DrawLine(TopPointFirst[1],TopPointFirst[2]);
						dt.DrawLine(TopPointFirst[1],TopPointFirst[0]);
					}
					// 第二四角形
					dt.DrawPolygon(TopPointSecond);
					// 第一四角形の頂点と第二四角形の頂点の線
					for(int i = 0; i < 4; i++){
						if(!TopPointFirst[i].Equals(InvisiblePoint))	dt.DrawLine(TopPointFirst[i],TopPointSecond[i]);
						else dt.DrawBrokenLine(TopPointFirst[i],TopPointSecond[i]);
					}
				}
			}
		}

		/// <summary>
		/// SVGDraw関数
		/// </summary>
		public override void SVGDraw(XmlWriter SVGWriter){
			// An unfinished prism writes nothing, not even the group element.
			if(HasCompleted()){
				// 完成している図形のみについてXMLで表す
				SVGWriter.WriteStartElement("g");

				// defsのタグ
				SVGWriter.WriteStartElement("defs");
				// The defs part stores the type name and the three input points as text. It uses
				// the elements shape, type, FirstPoint, SecondPoint and ThirdPoint, each point
				// with x and y children. SVG viewers do not render defs content directly.
				SVGWriter.WriteStartElement("shape");
				SVGWriter.WriteStartElement("type");
				SVGWriter.WriteString("quadraticprismdrawer");
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("FirstPoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(this.points[0].X.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(this.points[0].Y.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("SecondPoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(this.points[1].X.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(this.points[1].Y.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("ThirdPoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(this.points[2].X.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(this.points[2].Y.ToString());
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();
				// These two closes end shape and defs, leaving the g element open for the line
				// elements below.
				SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();

				// The same rectangles and hidden corner are computed as in Draw, so the written
				// lines follow the same layout as the screen drawing.
				Point[] TopPointFirst = GetRectanglePoint(points[0],points[1]);
				// 矩形の中心を求める
				Point Center = new Point((TopPointFirst[0].X + TopPointFirst[1].X + TopPointFirst[2].X + TopPointFirst[3].X) / 4,
					(TopPointFirst[0].Y + TopPointFirst[1].Y + TopPointFirst[2].Y + TopPointFirst[3].Y) / 4);
				// 移動した後の点座標
				Point[] TopPointSecond = new Point[4];
				for(int d = 0; d < 4; d++){
					TopPointSecond[d] = new Point(TopPointFirst[d].X + points[2].X - Center.X, TopPointFirst[d].Y + points[2].Y - Center.Y);
				}
				// 隠れる点を調べる
				FindInvisiblePoint(TopPointFirst,TopPointSecond);

				// Each branch writes the same four first-rectangle edges as the matching branch in
				// Draw, one line element per edge. A dashed edge differs from a solid one only by
				// stroke-dasharray "4 4", which draws four units and then skips four.
				if(TopPointFirst[0].Equals(InvisiblePoint)){
					// TopPointFirst[0]が隠れる点である場合
					// TopPointFirst[0]からTopPointFirst[1]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[0]からTopPointFirst[3]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[1]はTopPointFirst[2]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[2]はTopPointFirst[3]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteEndElement();
				}else if(TopPointFirst[1].Equals(InvisiblePoint)){
					// TopPointFirst[1]が隠れる点である場合
					// TopPointFirst[0]からTopPointFirst[1]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[1]からTopPointFirst[2]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[0]からTopPointFirst[3]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[2]はTopPointFirst[3]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteEndElement();
				}else if(TopPointFirst[2].Equals(InvisiblePoint)){
					// TopPointFirst[2]が隠れる点である場合
					// TopPointFirst[1]からTopPointFirst[2]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[3]からTopPointFirst[2]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[0]はTopPointFirst[3]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[0]はTopPointFirst[1]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteEndElement();
				}else if(TopPointFirst[3].Equals(InvisiblePoint)){
					// TopPointFirst[3]が隠れる点である場合
					// TopPointFirst[0]からTopPointFirst[3]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[3]からTopPointFirst[2]へ破線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[3].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[3].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[1]はTopPointFirst[2]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[2].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[2].Y.ToString());
					SVGWriter.WriteEndElement();
					// TopPointFirst[0]はTopPointFirst[1]へ実線
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill","none");
					SVGWriter.WriteAttributeString("stroke","black");
					SVGWriter.WriteAttributeString("stroke-width","1");
					SVGWriter.WriteAttributeString("x1",TopPointFirst[0].X.ToString());
					SVGWriter.WriteAttributeString("y1",TopPointFirst[0].Y.ToString());
					SVGWriter.WriteAttributeString("x2",TopPointFirst[1].X.ToString());
					SVGWriter.WriteAttributeString("y2",TopPointFirst[1].Y.ToString());
					SVGWriter.WriteEndElement();
				}
				// 第二矩形
				// 第二矩形の1辺
				SVGWriter.WriteStartElement("line");
				// The second rectangle is written as four solid lines, the last one running from
				// corner 3 back to corner 0 to close it.
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width","1");
				SVGWriter.WriteAttributeString("x1",TopPointSecond[0].X.ToString());
				SVGWriter.WriteAttributeString("y1",TopPointSecond[0].Y.ToString());
				SVGWriter.WriteAttributeString("x2",TopPointSecond[1].X.ToString());
				SVGWriter.WriteAttributeString("y2",TopPointSecond[1].Y.ToString());
				SVGWriter.WriteEndElement();
				// 第二矩形の2辺
				SVGWriter.WriteStartElement("line");
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width","1");
				SVGWriter.WriteAttributeString("x1",TopPointSecond[1].X.ToString());
				SVGWriter.WriteAttributeString("y1",TopPointSecond[1].Y.ToString());
				SVGWriter.WriteAttributeString("x2",TopPointSecond[2].X.ToString());
				SVGWriter.WriteAttributeString("y2",TopPointSecond[2].Y.ToString());
				SVGWriter.WriteEndElement();
				// 第二矩形の3辺
				SVGWriter.WriteStartElement("line");
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width","1");
				SVGWriter.WriteAttributeString("x1",TopPointSecond[2].X.ToString());
				SVGWriter.WriteAttributeString("y1",TopPointSecond[2].Y.ToString());
				SVGWriter.WriteAttributeString("x2",TopPointSecond[3].X.ToString());
				SVGWriter.WriteAttributeString("y2",TopPointSecond[3].Y.ToString());
				SVGWriter.WriteEndElement();
				// 第二矩形の4辺
				SVGWriter.WriteStartElement("line");
				SVGWriter.WriteAttributeString("fill","none");
				SVGWriter.WriteAttributeString("stroke","black");
				SVGWriter.WriteAttributeString("stroke-width","1");
				SVGWriter.WriteAttributeString("x1",TopPointSecond[3].X.ToString());
				SVGWriter.WriteAttributeString("y1",TopPointSecond[3].Y.ToString());
				SVGWriter.WriteAttributeString("x2",TopPointSecond[0].X.ToString());
				SVGWriter.WriteAttributeString("y2",TopPointSecond[0].Y.ToString());
				SVGWriter.WriteEndElement();
				// 描く点
				// 第一四角形の頂点と第二四角形の頂点の線
				for(int i = 0; i < 4; i++){
					// As in Draw, only the connector from the hidden corner gets the dash pattern.
					if(!TopPointFirst[i].Equals(InvisiblePoint)){
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width","1");
						SVGWriter.WriteAttributeString("x1",TopPointFirst[i].X.ToString());
						SVGWriter.WriteAttributeString("y1",TopPointFirst[i].Y.ToString());
						SVGWriter.WriteAttributeString("x2",TopPointSecond[i].X.ToString());
						SVGWriter.WriteAttributeString("y2",TopPointSecond[i].Y.ToString());
						SVGWriter.WriteEndElement();
					}else{
						SVGWriter.WriteStartElement("line");
						SVGWriter.WriteAttributeString("fill","none");
						SVGWriter.WriteAttributeString("stroke","black");
						SVGWriter.WriteAttributeString("stroke-width","1");
						SVGWriter.WriteAttributeString("stroke-dasharray","4 4");
						SVGWriter.WriteAttributeString("x1",TopPointFirst[i].X.ToString());
						SVGWriter.WriteAttributeString("y1",TopPointFirst[i].Y.ToString());
						SVGWriter.WriteAttributeString("x2",TopPointSecond[i].X.ToString());
						SVGWriter.WriteAttributeString("y2",TopPointSecond[i].Y.ToString());
						SVGWriter.WriteEndElement();
					}
				}
				// This closes the g element opened at the top, so each finished prism is written
				// as one group.
				SVGWriter.WriteEndElement();
			}
		}
	}
}

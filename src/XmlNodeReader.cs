/*
 * Rebuilds one saved shape from XML as a drawing object. LoadShapeDrawer receives the node whose
 * text names the shape kind and compares that text with a fixed set of kind strings. For the
 * matching kind, it walks forward through the sibling nodes that follow, in a fixed order, and
 * parses each one into a point, width, angle, count, flag or colour part. It then passes those
 * values to that kind's drawer constructor. Fields are found by position rather than by element
 * name, so the order of siblings in the file must match the order read here. The class keeps no
 * state, and an unknown kind or a four-point kind without four points yields null.
 */
using System.Xml;
using System.Drawing;
using System.Collections;
using Microsoft.VisualBasic;

namespace Draw2
{
    /// <summary>
    /// Stateless: all work happens inside LoadShapeDrawer, so one instance can serve any number of
    /// calls in any order.
    /// </summary>
    class XmlNodeReader
    {
        /// <summary>
        /// Nothing to set up, because the class has no fields.
        /// </summary>
        public XmlNodeReader()
        {

        }
        /// <summary>
        /// Compares TypeNode.InnerText with each kind string in turn using ordinal, case-sensitive
        /// string equality, so "Polygon" or " polygon" matches nothing and reaches the final null.
        /// Every field after the kind node is reached through NextSibling. A record missing a
        /// sibling throws NullReferenceException at the first access, and text that the number
        /// parsers reject throws FormatException; nothing here catches either. int.Parse,
        /// double.Parse and float.Parse use the current culture, so decimal separators in widths
        /// and angles must suit the machine that reads the file.
        /// </summary>
        public ShapeDrawer LoadShapeDrawer(XmlNode TypeNode)
        {

            //Function: 载入类型为 多边形 的图形
            if (TypeNode.InnerText == "polygon")
            {
                // Polygon layout after the kind node: vertex count, space-separated vertex list,
                // line width, in that order.
                XmlNode vertexnumberNode = TypeNode.NextSibling;
                // The count fixes the array size before the list is read. A negative count makes
                // the array allocation below throw OverflowException.
                int capacity = int.Parse(vertexnumberNode.InnerText);
                XmlNode VertexSetNode = vertexnumberNode.NextSibling;
                string vertexpoints = VertexSetNode.InnerText;
                string sep = " ";
                int count = 0;
                // Point is a struct, so a new array already holds (0,0) in every slot. If the list
                // supplies fewer points than the count, the remaining slots stay at (0,0) and are
                // still handed on.
                Point[] vertices = new Point[capacity];

                // Points are separated by single space characters, each written "x,y", for example
                // "10,20 30,40 50,60". A line break between two points is not a separator: the two
                // points stay in one token, and a middle part such as "40\n50" then fails
                // int.Parse.
                string[] temp = Strings.Split(vertexpoints, sep);

                // Walks the tokens in file order, so the array keeps the vertex order written in
                // the file.
                foreach (string pointstr in temp)
                {
                    string[] xy = Strings.Split(pointstr, ",");
                    // Tokens without a comma are skipped, which drops the empty tokens left by
                    // doubled or trailing spaces. "10," still splits into two parts with an empty
                    // second part, and int.Parse of that empty part throws. "1,2,3" keeps only 1
                    // and 2.
                    if (xy.Length >= 2)
                    {
                        // Points beyond the declared count are ignored rather than overflowing the
                        // array: with a count of 3 and four points listed, only the first three
                        // are stored.
                        if (count < capacity)
                        {
                            // Assigning through vertices[count] changes the stored element itself,
                            // since an array element of struct type is a variable, not a copy.
                            // Trace for "10,20 30,40" with a count of 2: the first token fills
                            // slot 0 with (10,20) and count becomes 1, then the second fills slot
                            // 1 with (30,40) and count becomes 2.
                            vertices[count].X = int.Parse(xy[0]);
                            vertices[count].Y = int.Parse(xy[1]);
                            count++;
                        }
                    }
                }

                // The width follows the vertex list, so it is reached by stepping from
                // VertexSetNode, not from the count node.
                XmlNode linewidthNode = VertexSetNode.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);

                // capacity is passed rather than count, so the drawer always receives the full
                // array, including any (0,0) slots the list left unfilled.
                return new PolygonDrawer(capacity, linewidth, vertices);


            }

            //function: 载入正多边形
            if (TypeNode.InnerText == "regularpolygon")
            {
                // Regular-polygon layout: vertex count, start point, end point, line width. A
                // point node keeps x in its first child and y in the child after it, and every
                // point read below uses this same two-child layout.
                XmlNode VexNumberNode = TypeNode.NextSibling;
                int VexNumber = int.Parse(VexNumberNode.InnerText);
                XmlNode StartPointNode = VexNumberNode.NextSibling;
                // A point node whose children hold 5 and then 8 gives Point(5, 8); swapping the
                // two children loads the point mirrored, with no error.
                Point StartPoint =
                    new Point(int.Parse(StartPointNode.FirstChild.InnerText), int.Parse(StartPointNode.FirstChild.NextSibling.InnerText));//设置绘制正多边形的起点
                XmlNode EndPointNode = StartPointNode.NextSibling;
                Point EndPoint =
                    new Point(int.Parse(EndPointNode.FirstChild.InnerText), int.Parse(EndPointNode.FirstChild.NextSibling.InnerText));//设置绘制正多边形的终点
                 XmlNode lineWidthNode = EndPointNode.NextSibling;
                double lineWidth = double.Parse(lineWidthNode.InnerText);//设置正多边形线的粗细

                // The vertex count is passed on unchecked, so zero or negative values reach the
                // drawer.
                return new RegularPolygonDrawer(VexNumber, StartPoint, EndPoint, lineWidth);
            }

            //function: 载入折线
            if (TypeNode.InnerText == "linegraph")
            {
                // Polyline layout: a point list and then a width. There is no count node, so the
                // list length alone decides how many points load.
                XmlNode pointsNode = TypeNode.NextSibling;
                string pointsArray = pointsNode.InnerText;
                string sep = " ";
                // A non-generic Queue stores each Point boxed as object, in file order. An empty
                // or all-space list gives an empty queue rather than an error.
                Queue pointsQ = new Queue();
                string[] totalPoints = Strings.Split(pointsArray, sep);
                foreach (string points in totalPoints)
                {
                    string[] eachPoints = Strings.Split(points, ",");
                    // Same token rules as the polygon list: tokens with no comma are skipped,
                    // parts after the second are ignored, and an empty x or y part throws.
                    if (eachPoints.Length >= 2)
                    {
                        pointsQ.Enqueue(new Point(int.Parse(eachPoints[0]), int.Parse(eachPoints[1])));
                    }
                }
                XmlNode widthNode = pointsNode.NextSibling;
                double width = double.Parse(widthNode.InnerText);

                // The queue is handed over as filled, so dequeuing yields the points first in,
                // first out, in the order written in the file.
                return new LineGraphDrawer(width, pointsQ);
            }

            //function:读取样条函数曲线
            if (TypeNode.InnerText == "spline")
            {
                // Spline records use the polyline layout exactly, a point list then a width, and
                // differ only in the drawer that receives them.
                XmlNode pointsNode = TypeNode.NextSibling;
                string pointsArray = pointsNode.InnerText;
                string sep = " ";
                Queue pointsQ = new Queue();
                string[] totalPoints = Strings.Split(pointsArray, sep);
                foreach (string points in totalPoints)
                {
                    string[] eachPoints = Strings.Split(points, ",");
                    if (eachPoints.Length >= 2)
                    {
                        pointsQ.Enqueue(new Point(int.Parse(eachPoints[0]), int.Parse(eachPoints[1])));
                    }
                }
                XmlNode widthNode = pointsNode.NextSibling;
                double width = double.Parse(widthNode.InnerText);

                // For example, the list "0,0 50,80 100,0" followed by width "2" gives a queue of
                // three points and a width of 2.0.
                return new SplineDrawer(width, pointsQ);
            }

            //function: 载入圆
            if (TypeNode.InnerText == "circledrawer")
            {//读取该节点Node，并转化为图形类型。
                // Circle layout: a centre point, then a second point; this kind stores and reads
                // no line width.
                XmlNode centerNode = TypeNode.NextSibling;
                Point center = new Point(int.Parse(centerNode.FirstChild.InnerText), int.Parse(centerNode.FirstChild.NextSibling.InnerText));
                XmlNode insideNode = centerNode.NextSibling;
                Point inside = new Point(int.Parse(insideNode.FirstChild.InnerText), int.Parse(insideNode.FirstChild.NextSibling.InnerText));

                // Both points are passed unchanged; no radius is worked out at this stage.
                return new CircleDrawer(center, inside);
            }

            //function: 载入椭圆
            if (TypeNode.InnerText == "ellipsedrawer")
            {
                // Ellipse layout: two corner points, then an optional extra node.
                XmlNode cornor1Node = TypeNode.NextSibling;
                Point cornor1 = new Point(int.Parse(cornor1Node.FirstChild.InnerText), int.Parse(cornor1Node.FirstChild.NextSibling.InnerText));
                XmlNode cornor2Node = cornor1Node.NextSibling;
                Point cornor2 = new Point(int.Parse(cornor2Node.FirstChild.InnerText), int.Parse(cornor2Node.FirstChild.NextSibling.InnerText));

                // Any node after the second corner is parsed as a double, so a non-numeric extra
                // sibling throws FormatException rather than being ignored. With no such node,
                // SetAngle is never called and the ellipse keeps whatever angle its constructor
                // gave it.
                EllipseDrawer ellipse = new EllipseDrawer(cornor1, cornor2);
                // The turn, where the file keeps one.
                if (cornor2Node.NextSibling != null)
                    ellipse.SetAngle(double.Parse(cornor2Node.NextSibling.InnerText));
                return ellipse;
            }

            //function: 载入三点圆
            if (TypeNode.InnerText == "threepointcircledrawer")
            {
                // Three-point circle: three point nodes in a row, with no width.
                XmlNode point1Node = TypeNode.NextSibling;
                Point point1 = new Point(int.Parse(point1Node.FirstChild.InnerText), int.Parse(point1Node.FirstChild.NextSibling.InnerText));
                XmlNode point2Node = point1Node.NextSibling;
                Point point2 = new Point(int.Parse(point2Node.FirstChild.InnerText), int.Parse(point2Node.FirstChild.NextSibling.InnerText));
                XmlNode point3Node = point2Node.NextSibling;
                Point point3 = new Point(int.Parse(point3Node.FirstChild.InnerText), int.Parse(point3Node.FirstChild.NextSibling.InnerText));

                return new ThreePointCicrleDrawer(point1, point2, point3);
            }

            //Function: 载入类型为 三点弧线 的图形
            if (TypeNode.InnerText == "threepointarcdrawer")
            {//读取节点类型，并转换为三点弧线。
                // Three-point arc layout: begin, middle and end points, then a line width, read in
                // that order.
                XmlNode beginpointNode = TypeNode.NextSibling;
                Point beginpoint = new Point(int.Parse(beginpointNode.FirstChild.InnerText), int.Parse(beginpointNode.FirstChild.NextSibling.InnerText));
                XmlNode midpointNode = beginpointNode.NextSibling;
                Point midpoint = new Point(int.Parse(midpointNode.FirstChild.InnerText), int.Parse(midpointNode.FirstChild.NextSibling.InnerText));
                XmlNode endpointNode = midpointNode.NextSibling;
                Point endpoint = new Point(int.Parse(endpointNode.FirstChild.InnerText), int.Parse(endpointNode.FirstChild.NextSibling.InnerText));
                XmlNode linewidthNode = endpointNode.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);

                return new ThreePointArcDrawer(beginpoint, midpoint, endpoint, linewidth);
            }

            //function: 载入三点扇
            if (TypeNode.InnerText == "threepointfandrawer")
            {
                // Three-point fan uses the arc's layout, three points then a width, but builds a
                // fan drawer.
                XmlNode point1Node = TypeNode.NextSibling;
                Point point1 = new Point(int.Parse(point1Node.FirstChild.InnerText), int.Parse(point1Node.FirstChild.NextSibling.InnerText));
                XmlNode point2Node = point1Node.NextSibling;
                Point point2 = new Point(int.Parse(point2Node.FirstChild.InnerText), int.Parse(point2Node.FirstChild.NextSibling.InnerText));
                XmlNode point3Node = point2Node.NextSibling;
                Point point3 = new Point(int.Parse(point3Node.FirstChild.InnerText), int.Parse(point3Node.FirstChild.NextSibling.InnerText));
                XmlNode linewidthNode = point3Node.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);

                return new ThreePointFanDrawer(point1, point2, point3, linewidth);
            }

            //function: 载入四点圆弧
            if (TypeNode.InnerText == "fourpointcirclearcdrawer")
            {
                // Four-point circle arc layout: a space-separated vertex list parsed like the
                // polygon's, then line width, start angle and sweep angle. There is no count node
                // because the number of points is fixed at four.
                XmlNode VertexSetNode = TypeNode.NextSibling;
                string vertexPoints = VertexSetNode.InnerText;
                string separator = " ";
                int count = 0;
                // The four slots start at (0,0). count records how many were really filled, so the
                // check below can reject a short list.
                Point[] vertices = new Point[4];

                string[] stringArray = Strings.Split(vertexPoints, separator);

                foreach (string pointstr in stringArray)
                {
                    // "1,1 2,2 3,3 4,4 5,5" stores only the first four points, because the limit
                    // check skips the fifth.
                    string[] xy = Strings.Split(pointstr, ",");
                    if (xy.Length >= 2)
                    {
                        if (count < 4)
                        {
                            vertices[count].X = int.Parse(xy[0]);
                            vertices[count].Y = int.Parse(xy[1]);
                            count++;
                        }
                    }
                }

                // Width and both angles are parsed before the count check, so a malformed angle
                // throws even when the point list was already too short.
                XmlNode linewidthNode = VertexSetNode.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);
                XmlNode startAngleNode = linewidthNode.NextSibling;
                double startAngle = double.Parse(startAngleNode.InnerText);
                XmlNode sweepAngleNode = startAngleNode.NextSibling;
                double sweepAngle = double.Parse(sweepAngleNode.InnerText);


                // With fewer than four points, no drawer is built. The block ends without
                // returning, none of the later kind comparisons can match the same text, and the
                // method falls through to the final return null.
                if (count == 4)
                {
                    return new FourPointCircleArcDrawer(vertices, linewidth, startAngle, sweepAngle);
                }
            }

            //function: 载入四点圆扇
            if (TypeNode.InnerText == "fourpointcirclefandrawer")
            {
                // The four-point circle fan has the same layout and parsing as the circle arc:
                // list, width, start angle, sweep angle.
                XmlNode VertexSetNode = TypeNode.NextSibling;
                string vertexPoints = VertexSetNode.InnerText;
                string separator = " ";
                int count = 0;
                Point[] vertices = new Point[4];
                string[] stringArray = Strings.Split(vertexPoints, separator);
                foreach (string pointstr in stringArray)
                {
                    string[] xy = Strings.Split(pointstr, ",");
                    if (xy.Length >= 2)
                    {
                        if (count < 4)
                        {
                            vertices[count].X = int.Parse(xy[0]);
                            vertices[count].Y = int.Parse(xy[1]);
                            count++;
                        }
                    }
                }

                XmlNode linewidthNode = VertexSetNode.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);
                XmlNode startAngleNode = linewidthNode.NextSibling;
                double startAngle = double.Parse(startAngleNode.InnerText);
                XmlNode sweepAngleNode = startAngleNode.NextSibling;
                double sweepAngle = double.Parse(sweepAngleNode.InnerText);


                // The short-list rule is the same as for the arc: three or fewer points give null,
                // not a partly filled fan.
                if (count == 4)
                {
                    return new FourPointCircleFanDrawer(vertices, linewidth, startAngle, sweepAngle);
                }
            }

            //function: 载入四点椭圆弧
            if (TypeNode.InnerText == "fourpointellipsearcdrawer")
            {
                // The four-point ellipse arc adds two axis nodes after the sweep angle; otherwise
                // it is read like the four-point circle arc.
                XmlNode VertexSetNode = TypeNode.NextSibling;
                string vertexPoints = VertexSetNode.InnerText;
                string separator = " ";
                int count = 0;
                Point[] vertices = new Point[4];
                string[] stringArray = Strings.Split(vertexPoints, separator);
                foreach (string pointstr in stringArray)
                {
                    string[] xy = Strings.Split(pointstr, ",");
                    if (xy.Length >= 2)
                    {
                        if (count < 4)
                        {
                            vertices[count].X = int.Parse(xy[0]);
                            vertices[count].Y = int.Parse(xy[1]);
                            count++;
                        }
                    }
                }

                XmlNode linewidthNode = VertexSetNode.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);
                XmlNode startAngleNode = linewidthNode.NextSibling;
                double startAngle = double.Parse(startAngleNode.InnerText);
                XmlNode sweepAngleNode = startAngleNode.NextSibling;
                double sweepAngle = double.Parse(sweepAngleNode.InnerText);
                // Axis lengths go through int.Parse, so a fractional value such as "12.5" throws
                // instead of being rounded.
                XmlNode majorAxisNode = sweepAngleNode.NextSibling;
                int majorAxis = int.Parse(majorAxisNode.InnerText);
                XmlNode minorAxisNode = majorAxisNode.NextSibling;
                int minorAxis = int.Parse(minorAxisNode.InnerText);

                // The six values reach the constructor in the order they were read: vertices,
                // width, start, sweep, major axis, minor axis.
                if (count == 4)
                {
                    return new FourPointEllipseArcDrawer(vertices, linewidth, startAngle, sweepAngle, majorAxis, minorAxis);
                }
            }

            //function: 载入四点椭圆扇
            if (TypeNode.InnerText == "fourpointellipsefandrawer")
            {
                // Four-point ellipse fan: the same seven fields in the same order as the
                // four-point ellipse arc.
                XmlNode VertexSetNode = TypeNode.NextSibling;
                string vertexPoints = VertexSetNode.InnerText;
                string separator = " ";
                int count = 0;
                Point[] vertices = new Point[4];
                string[] stringArray = Strings.Split(vertexPoints, separator);
                foreach (string pointstr in stringArray)
                {
                    string[] xy = Strings.Split(pointstr, ",");
                    if (xy.Length >= 2)
                    {
                        if (count < 4)
                        {
                            vertices[count].X = int.Parse(xy[0]);
                            vertices[count].Y = int.Parse(xy[1]);
                            count++;
                        }
                    }
                }

                XmlNode linewidthNode = VertexSetNode.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);
                XmlNode startAngleNode = linewidthNode.NextSibling;
                double startAngle = double.Parse(startAngleNode.InnerText);
                XmlNode sweepAngleNode = startAngleNode.NextSibling;
                double sweepAngle = double.Parse(sweepAngleNode.InnerText);
                XmlNode majorAxisNode = sweepAngleNode.NextSibling;
                int majorAxis = int.Parse(majorAxisNode.InnerText);
                XmlNode minorAxisNode = majorAxisNode.NextSibling;
                int minorAxis = int.Parse(minorAxisNode.InnerText);

                // Fewer than four points again ends in null through the final return.
                if (count == 4)
                {
                    return new FourPointEllipseFanDrawer(vertices, linewidth, startAngle, sweepAngle, majorAxis, minorAxis);
                }
            }

            //Function: 载入类型为 圆 的图形
            if (TypeNode.InnerText == "circleinscribeddrawer")
            {
                // Inscribed circle layout: two corner points, then a line width.
                XmlNode corner1Node = TypeNode.NextSibling;
                Point corner1 = new Point(int.Parse(corner1Node.FirstChild.InnerText), int.Parse(corner1Node.FirstChild.NextSibling.InnerText));
                XmlNode corner2Node = corner1Node.NextSibling;
                Point corner2 = new Point(int.Parse(corner2Node.FirstChild.InnerText), int.Parse(corner2Node.FirstChild.NextSibling.InnerText));
                XmlNode linewidthNode = corner2Node.NextSibling;
                double linewidth = double.Parse(linewidthNode.InnerText);


                return new CircleInscribedDrawer(corner1, corner2, linewidth);
            }

            //function: 载入圆外
            if (TypeNode.InnerText == "circlecircumscribeddrawer")
            {
                // Circumscribed circle: the same three fields as the inscribed circle, two corners
                // then a width.
                XmlNode circumscribedCorner1Node = TypeNode.NextSibling;
                Point circumscribedCorner1 = new Point(int.Parse(circumscribedCorner1Node.FirstChild.InnerText), int.Parse(circumscribedCorner1Node.FirstChild.NextSibling.InnerText));
                XmlNode circumscribedCorner2Node = circumscribedCorner1Node.NextSibling;
                Point circumscribedCorner2 = new Point(int.Parse(circumscribedCorner2Node.FirstChild.InnerText), int.Parse(circumscribedCorner2Node.FirstChild.NextSibling.InnerText));
                XmlNode lineWidthNode = circumscribedCorner2Node.NextSibling;
                double lineWidth = double.Parse(lineWidthNode.InnerText);

                return new CircleCircumscribedDrawer(circumscribedCorner1, circumscribedCorner2, lineWidth);
            }

            //function: 载入圆切
            if (TypeNode.InnerText == "circletangentdrawer")
            {
                // Tangent circle layout: two tangent points, a third point, then a width.
                XmlNode tagent1Node = TypeNode.NextSibling;
                Point tagent1 = new Point(int.Parse(tagent1Node.FirstChild.InnerText), int.Parse(tagent1Node.FirstChild.NextSibling.InnerText));
                XmlNode tagent2Node = tagent1Node.NextSibling;
                Point tagent2 = new Point(int.Parse(tagent2Node.FirstChild.InnerText), int.Parse(tagent2Node.FirstChild.NextSibling.InnerText));
                XmlNode summitNode = tagent2Node.NextSibling;
                Point summit = new Point(int.Parse(summitNode.FirstChild.InnerText), int.Parse(summitNode.FirstChild.NextSibling.InnerText));
                XmlNode lineWidthNode = summitNode.NextSibling;
                double lineWidth = double.Parse(lineWidthNode.InnerText);

                return new CircleTangentDrawer(tagent1, tagent2, summit, lineWidth);
            }

            //function: 载入单线
            if (TypeNode.InnerText == "singlelineinfodrawer")
            {
                // Single-line info: three point nodes in order, with no width.
                XmlNode lineEnd1Node = TypeNode.NextSibling;
                Point lineEnd1 = new Point(int.Parse(lineEnd1Node.FirstChild.InnerText), int.Parse(lineEnd1Node.FirstChild.NextSibling.InnerText));
                XmlNode lineEnd2Node = lineEnd1Node.NextSibling;
                Point lineEnd2 = new Point(int.Parse(lineEnd2Node.FirstChild.InnerText), int.Parse(lineEnd2Node.FirstChild.NextSibling.InnerText));
                XmlNode lineInfoEndNode = lineEnd2Node.NextSibling;
                Point lineInfoEnd = new Point(int.Parse(lineInfoEndNode.FirstChild.InnerText), int.Parse(lineInfoEndNode.FirstChild.NextSibling.InnerText));

                return new SingleLineInfoDrawer(lineEnd1, lineEnd2, lineInfoEnd);
            }

            //function: 载入双线
            if (TypeNode.InnerText == "doublelineinfodrawer")
            {
                // Double-line info: three point nodes read in sequence, with no width.
                XmlNode lineInfoEnd1Node = TypeNode.NextSibling;
                Point lineInfoEnd1 = new Point(int.Parse(lineInfoEnd1Node.FirstChild.InnerText), int.Parse(lineInfoEnd1Node.FirstChild.NextSibling.InnerText));
                XmlNode lineInfoEnd2Node = lineInfoEnd1Node.NextSibling;
                Point lineInfoEnd2 = new Point(int.Parse(lineInfoEnd2Node.FirstChild.InnerText), int.Parse(lineInfoEnd2Node.FirstChild.NextSibling.InnerText));
                XmlNode lineEndNode = lineInfoEnd2Node.NextSibling;
                Point lineEnd = new Point(int.Parse(lineEndNode.FirstChild.InnerText), int.Parse(lineEndNode.FirstChild.NextSibling.InnerText));

                return new DoubleLineInfoDrawer(lineInfoEnd1, lineInfoEnd2, lineEnd);
            }

            //function: 载入三线
            if (TypeNode.InnerText == "trilineinfodrawer")
            {
                // Tri-line info: three point nodes in sequence. The first point's variable drops
                // the digit its node name carries, but the reading is the same.
                XmlNode lineInfoPoint1Node = TypeNode.NextSibling;
                Point lineInfoPoint = new Point(int.Parse(lineInfoPoint1Node.FirstChild.InnerText), int.Parse(lineInfoPoint1Node.FirstChild.NextSibling.InnerText));
                XmlNode lineInfoPoint2Node = lineInfoPoint1Node.NextSibling;
                Point lineInfoPoint2 = new Point(int.Parse(lineInfoPoint2Node.FirstChild.InnerText), int.Parse(lineInfoPoint2Node.FirstChild.NextSibling.InnerText));
                XmlNode lineEnd1Node = lineInfoPoint2Node.NextSibling;
                Point lineEnd1 = new Point(int.Parse(lineEnd1Node.FirstChild.InnerText), int.Parse(lineEnd1Node.FirstChild.NextSibling.InnerText));

                return new TriLineInfoDrawer(lineInfoPoint, lineInfoPoint2, lineEnd1);
            }

            //function: 载入线与空白
            if (TypeNode.InnerText == "freelineinfodrawer")
            {
                // Three point nodes, read in the order line, blank, line.
                XmlNode line1Node = TypeNode.NextSibling;
                Point line1 = new Point(int.Parse(line1Node.FirstChild.InnerText), int.Parse(line1Node.FirstChild.NextSibling.InnerText));
                XmlNode blankNode = line1Node.NextSibling;
                Point blank = new Point(int.Parse(blankNode.FirstChild.InnerText), int.Parse(blankNode.FirstChild.NextSibling.InnerText));
                XmlNode line2Node = blankNode.NextSibling;
                Point line2 = new Point(int.Parse(line2Node.FirstChild.InnerText), int.Parse(line2Node.FirstChild.NextSibling.InnerText));

                return new FreeLineInfoDrawer(line1, blank, line2);
            }

            //function: 载入显示角度图形
            if (TypeNode.InnerText == "showangleinfodrawer")
            {
                // Show-angle layout: two points, a line width, then red, green and blue.
                XmlNode center1Node = TypeNode.NextSibling;
                Point center1 = new Point(int.Parse(center1Node.FirstChild.InnerText), int.Parse(center1Node.FirstChild.NextSibling.InnerText));
                XmlNode center2Node = center1Node.NextSibling;
                Point center2 = new Point(int.Parse(center2Node.FirstChild.InnerText), int.Parse(center2Node.FirstChild.NextSibling.InnerText));
                XmlNode tempLineWidthNode = center2Node.NextSibling;
                // This width is read as an int, unlike most kinds, which read it as a double, so
                // "1.5" throws here.
                int tempLineWidth = int.Parse(tempLineWidthNode.InnerText);
                XmlNode redNode = tempLineWidthNode.NextSibling;
                // The colour parts are floats. No range is checked, so the values in the file must
                // already fit the scale the drawer expects.
                float red = float.Parse(redNode.InnerText);
                XmlNode greenNode = redNode.NextSibling;
                float green = float.Parse(greenNode.InnerText);
                XmlNode blueNode = greenNode.NextSibling;
                float blue = float.Parse(blueNode.InnerText);


                return new ShowAngleInfoDrawer(center1, center2, tempLineWidth, red, green, blue);
            }

            //function: 载入隐藏角度图形
            if (TypeNode.InnerText == "hideangleinfodrawer")
            {
                // Hide-angle records have the same seven fields, in the same order, as show-angle
                // records, but build a hide-angle drawer.
                XmlNode center1Node = TypeNode.NextSibling;
                Point center1 = new Point(int.Parse(center1Node.FirstChild.InnerText), int.Parse(center1Node.FirstChild.NextSibling.InnerText));
                XmlNode center2Node = center1Node.NextSibling;
                Point center2 = new Point(int.Parse(center2Node.FirstChild.InnerText), int.Parse(center2Node.FirstChild.NextSibling.InnerText));
                XmlNode tempLineWidthNode = center2Node.NextSibling;
                int tempLineWidth = int.Parse(tempLineWidthNode.InnerText);
                XmlNode redNode = tempLineWidthNode.NextSibling;
                float red = float.Parse(redNode.InnerText);
                XmlNode greenNode = redNode.NextSibling;
                float green = float.Parse(greenNode.InnerText);
                XmlNode blueNode = greenNode.NextSibling;
                float blue = float.Parse(blueNode.InnerText);


                return new HideAngleInfoDrawer(center1, center2, tempLineWidth, red, green, blue);
            }

            //Function: 载入类型为 箭头图形 的图形
            if (TypeNode.InnerText == "arrowlineinfodrawer")
            {//读取节点类型，并转换为箭头图形。
                // Arrow layout: begin, second, left and right points, with no width.
                XmlNode beginpointNode = TypeNode.NextSibling;
                Point beginpoint = new Point(int.Parse(beginpointNode.FirstChild.InnerText), int.Parse(beginpointNode.FirstChild.NextSibling.InnerText));
                XmlNode secondpointNode = beginpointNode.NextSibling;
                Point secondpoint = new Point(int.Parse(secondpointNode.FirstChild.InnerText), int.Parse(secondpointNode.FirstChild.NextSibling.InnerText));
                XmlNode leftpointNode = secondpointNode.NextSibling;
                Point leftpoint = new Point(int.Parse(leftpointNode.FirstChild.InnerText), int.Parse(leftpointNode.FirstChild.NextSibling.InnerText));
                XmlNode rightpointNode = leftpointNode.NextSibling;
                Point rightpoint = new Point(int.Parse(rightpointNode.FirstChild.InnerText), int.Parse(rightpointNode.FirstChild.NextSibling.InnerText));

                return new ArrowLineInfoDrawer(beginpoint, secondpoint, leftpoint, rightpoint);
            }

            //function: 载入直角图形
            if (TypeNode.InnerText == "rightangleinfodrawer")
            {
                // Right-angle layout: a corner, a start and two end points, as four point nodes in
                // that order.
                XmlNode cornorNode = TypeNode.NextSibling;
                Point cornor = new Point(int.Parse(cornorNode.FirstChild.InnerText), int.Parse(cornorNode.FirstChild.NextSibling.InnerText));
                XmlNode startNode = cornorNode.NextSibling;
                Point start = new Point(int.Parse(startNode.FirstChild.InnerText), int.Parse(startNode.FirstChild.NextSibling.InnerText));
                XmlNode end1Node = startNode.NextSibling;
                Point end1 = new Point(int.Parse(end1Node.FirstChild.InnerText), int.Parse(end1Node.FirstChild.NextSibling.InnerText));
                XmlNode end2Node = end1Node.NextSibling;
                Point end2 = new Point(int.Parse(end2Node.FirstChild.InnerText), int.Parse(end2Node.FirstChild.NextSibling.InnerText));

                return new RightAngleInfoDrawer(cornor, start, end1, end2);
            }

            //function: 黑点；
            if (TypeNode.InnerText == "blackpointdrawer")
            {
                // Single-point kinds read one point node after the kind node; any later siblings
                // are never looked at.
                XmlNode BlackpointNode = TypeNode.NextSibling;
                Point Blackpoint = new Point(int.Parse(BlackpointNode.FirstChild.InnerText), int.Parse(BlackpointNode.FirstChild.NextSibling.InnerText));
                return new BlackPointDrawer(Blackpoint);

            }


            //function: 圆点
            if (TypeNode.InnerText == "circlepointdrawer")
            {
                // Same one-point layout as the black point, built into a circle-point drawer.
                XmlNode PointNode = TypeNode.NextSibling;
                Point Point = new Point(int.Parse(PointNode.FirstChild.InnerText), int.Parse(PointNode.FirstChild.NextSibling.InnerText));
                return new CirclePointDrawer(Point);

            }

            //function: X点
            if (TypeNode.InnerText == "xpointdrawer")
            {
                // Same one-point layout again, built into an X-point drawer.
                XmlNode PointNode = TypeNode.NextSibling;
                Point Point = new Point(int.Parse(PointNode.FirstChild.InnerText), int.Parse(PointNode.FirstChild.NextSibling.InnerText));
                return new XPointDrawer(Point);

            }

            //function: 中心点
            if (TypeNode.InnerText == "centerpointdrawer")
            {
                // Centre point: two point nodes, with no width.
                XmlNode centerPoint1Node = TypeNode.NextSibling;
                Point centerPoint1 = new Point(int.Parse(centerPoint1Node.FirstChild.InnerText), int.Parse(centerPoint1Node.FirstChild.NextSibling.InnerText));
                XmlNode centerPoint2Node = centerPoint1Node.NextSibling;
                Point centerPoint2 = new Point(int.Parse(centerPoint2Node.FirstChild.InnerText), int.Parse(centerPoint2Node.FirstChild.NextSibling.InnerText));

                return new CenterPointDrawer(centerPoint1, centerPoint2);
            }

            //function: 载入n等分
            if (TypeNode.InnerText == "npartsequaldrawer")
            {
                // N equal parts: two points, then an integer part count.
                XmlNode point1Node = TypeNode.NextSibling;
                Point point1 = new Point(int.Parse(point1Node.FirstChild.InnerText), int.Parse(point1Node.FirstChild.NextSibling.InnerText));
                XmlNode point2Node = point1Node.NextSibling;
                Point point2 = new Point(int.Parse(point2Node.FirstChild.InnerText), int.Parse(point2Node.FirstChild.NextSibling.InnerText));
                XmlNode sliceNode = point2Node.NextSibling;
                // The part count is passed on unchecked, so zero or negative values reach the
                // drawer.
                int slice = int.Parse(sliceNode.InnerText);

                return new NPartsEqualDrawer(point1, point2, slice);
            }

            //function: 载入长度
            if (TypeNode.InnerText == "distancemeasuredrawer")
            {
                // Distance measure: four point nodes, two end points followed by two line points.
                XmlNode endPoint1Node = TypeNode.NextSibling;
                Point endPoint1 = new Point(int.Parse(endPoint1Node.FirstChild.InnerText), int.Parse(endPoint1Node.FirstChild.NextSibling.InnerText));
                XmlNode endPoint2Node = endPoint1Node.NextSibling;
                Point endPoint2 = new Point(int.Parse(endPoint2Node.FirstChild.InnerText), int.Parse(endPoint2Node.FirstChild.NextSibling.InnerText));
                XmlNode linePoint1Node = endPoint2Node.NextSibling;
                Point linePoint1 = new Point(int.Parse(linePoint1Node.FirstChild.InnerText), int.Parse(linePoint1Node.FirstChild.NextSibling.InnerText));
                XmlNode linePoint2Node = linePoint1Node.NextSibling;
                Point linePoint2 = new Point(int.Parse(linePoint2Node.FirstChild.InnerText), int.Parse(linePoint2Node.FirstChild.NextSibling.InnerText));

                return new DistanceMeasureDrawer(endPoint1, endPoint2, linePoint1, linePoint2);

            }

            //function: 载入四边柱
            if (TypeNode.InnerText == "quadraticprismdrawer")
            {
                // The three-point solid kinds each read three point nodes and nothing more; only
                // the drawer they build differs.
                XmlNode TriPointNode1 = TypeNode.NextSibling;
                Point TriPoint1 = new Point(int.Parse(TriPointNode1.FirstChild.InnerText), int.Parse(TriPointNode1.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode2 = TriPointNode1.NextSibling;
                Point TriPoint2 = new Point(int.Parse(TriPointNode2.FirstChild.InnerText), int.Parse(TriPointNode2.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode3 = TriPointNode2.NextSibling;
                Point TriPoint3 = new Point(int.Parse(TriPointNode3.FirstChild.InnerText), int.Parse(TriPointNode3.FirstChild.NextSibling.InnerText));
                return new QuadraticPrismDrawer(TriPoint1, TriPoint2, TriPoint3);
            }
            //function: 载入四边锥
            if (TypeNode.InnerText == "quadraticpyramiddrawer")
            {
                // Same three-point layout as the quadratic prism.
                XmlNode TriPointNode1 = TypeNode.NextSibling;
                Point TriPoint1 = new Point(int.Parse(TriPointNode1.FirstChild.InnerText), int.Parse(TriPointNode1.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode2 = TriPointNode1.NextSibling;
                Point TriPoint2 = new Point(int.Parse(TriPointNode2.FirstChild.InnerText), int.Parse(TriPointNode2.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode3 = TriPointNode2.NextSibling;
                Point TriPoint3 = new Point(int.Parse(TriPointNode3.FirstChild.InnerText), int.Parse(TriPointNode3.FirstChild.NextSibling.InnerText));
                return new QuadraticPyramidDrawer(TriPoint1, TriPoint2, TriPoint3);
            }
            //function: 载入三边锥
            if (TypeNode.InnerText == "triangularpyramiddrawer")
            {
                // Same three-point layout as the prism and pyramid above.
                XmlNode TriPointNode1 = TypeNode.NextSibling;
                Point TriPoint1 = new Point(int.Parse(TriPointNode1.FirstChild.InnerText), int.Parse(TriPointNode1.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode2 = TriPointNode1.NextSibling;
                Point TriPoint2 = new Point(int.Parse(TriPointNode2.FirstChild.InnerText), int.Parse(TriPointNode2.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode3 = TriPointNode2.NextSibling;
                Point TriPoint3 = new Point(int.Parse(TriPointNode3.FirstChild.InnerText), int.Parse(TriPointNode3.FirstChild.NextSibling.InnerText));
                return new TriangularPyramidDrawer(TriPoint1, TriPoint2, TriPoint3);
            }
            //function: 载入三边柱
            if (TypeNode.InnerText == "triangularprismdrawer")
            {
                // Same three-point layout again.
                XmlNode TriPointNode1 = TypeNode.NextSibling;
                Point TriPoint1 = new Point(int.Parse(TriPointNode1.FirstChild.InnerText), int.Parse(TriPointNode1.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode2 = TriPointNode1.NextSibling;
                Point TriPoint2 = new Point(int.Parse(TriPointNode2.FirstChild.InnerText), int.Parse(TriPointNode2.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode3 = TriPointNode2.NextSibling;
                Point TriPoint3 = new Point(int.Parse(TriPointNode3.FirstChild.InnerText), int.Parse(TriPointNode3.FirstChild.NextSibling.InnerText));
                return new TriangularPrismDrawer(TriPoint1, TriPoint2, TriPoint3);
            }
            //function: 载入圆锥
            if (TypeNode.InnerText == "conedrawer")
            {
                // Cone layout: three point nodes, then a dashed flag.
                XmlNode VectexNode = TypeNode.NextSibling;
                Point TriPoint1 = new Point(int.Parse(VectexNode.FirstChild.InnerText), int.Parse(VectexNode.FirstChild.NextSibling.InnerText));
                XmlNode BotomPointNode1 = VectexNode.NextSibling;
                Point TriPoint2 = new Point(int.Parse(BotomPointNode1.FirstChild.InnerText), int.Parse(BotomPointNode1.FirstChild.NextSibling.InnerText));
                XmlNode BotomPointNode2 = BotomPointNode1.NextSibling;
                Point TriPoint3 = new Point(int.Parse(BotomPointNode2.FirstChild.InnerText), int.Parse(BotomPointNode2.FirstChild.NextSibling.InnerText));
                XmlNode isDashedNode = BotomPointNode2.NextSibling;
                // The flag is true only for the exact text "True", which is what bool.ToString
                // writes. "true", "TRUE" or "1" all load as false, with no error.
                bool isDashed = isDashedNode.InnerText.Equals("True");
                return new ConeDrawer(TriPoint1, TriPoint2, TriPoint3, isDashed);
            }
            //function: 载入圆柱
            if (TypeNode.InnerText == "cylinderdrawer")
            {
                // Three point nodes, with no dashed flag, unlike the cone.
                XmlNode TriPointNode1 = TypeNode.NextSibling;
                Point TriPoint1 = new Point(int.Parse(TriPointNode1.FirstChild.InnerText), int.Parse(TriPointNode1.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode2 = TriPointNode1.NextSibling;
                Point TriPoint2 = new Point(int.Parse(TriPointNode2.FirstChild.InnerText), int.Parse(TriPointNode2.FirstChild.NextSibling.InnerText));
                XmlNode TriPointNode3 = TriPointNode2.NextSibling;
                Point TriPoint3 = new Point(int.Parse(TriPointNode3.FirstChild.InnerText), int.Parse(TriPointNode3.FirstChild.NextSibling.InnerText));
                return new CylinderDrawer(TriPoint1, TriPoint2, TriPoint3);
            }

            // Reached when no kind string matched, or when a four-point kind held fewer than four
            // points; callers must handle a null result.
            return null;
        }
    }
}

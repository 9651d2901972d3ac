/*
 * A line drawer whose third point is restricted to the line through that point that is
 * perpendicular to the segment from Points[0] to Points[1]. Once three points exist, ModifyPoint
 * sends the cursor through CalPoint, which fixes one cursor coordinate and solves the line's
 * equation for the other. When the base class flag is set, that snapping is bypassed in favour of
 * the base behaviour.
 */
using System;
using System.Drawing;

namespace Draw2
{
    class LinePerpendicularDrawer : LinesDrawer
    {
        public LinePerpendicularDrawer()
        {}

        public LinePerpendicularDrawer( Point p1, Point p2 )
            : base( p1, p2 )
        {}

        /// <summary>
        /// The new drawer starts from this drawer's first two points, so the next perpendicular can
        /// be drawn against the same segment.
        /// </summary>
        public override ShapeDrawer NewShapeDrawer()
        {
            return new LinePerpendicularDrawer( Points[ 0 ], Points[ 1 ] );
        }

        /// <summary>
        /// The line through Points[2] with normal (a,b) = Points[0] − Points[1] is a·X + b·Y + c =
        /// 0; CalPoint returns a point on it. Example: Points[0] (0,0), Points[1] (10,0), Points[2]
        /// (4,7) give a = −10, b = 0 and c = 40. The b == 0 case then yields X = 4, a vertical
        /// line.
        /// </summary>
        private Point CalPoint( int x, int y )
        {//计算直线C垂直于直线AB，做C到AB的垂线，垂线AB与CD的交点点
            double a = Points[ 0 ].X - Points[ 1 ].X;
            double b = Points[ 0 ].Y - Points[ 1 ].Y;
            double c = -( Points[ 2 ].X * a + Points[ 2 ].Y * b );
            //当a为0时，横坐标不变，利用x直接求出y值
            double dy;
            if ( a == 0 ) {
                dy = -c / b;
                return new Point( x, (int) dy );
            }
            //当b为0时，纵坐标不变，利用y直接求出x值
            double dx;
            if ( b == 0 ) {
                dx = -c / a;
                return new Point( (int) dx, y );
            }
            //判断a的绝对值是否小于等于b的绝对值，是则根据x求出y，否则根据y求出x
            if ( Math.Abs( a ) < Math.Abs( b ) ) {
                double d = ( -c - a * x ) / b;
                return new Point( x, (int) d );
            }
            else {
                double d = ( -c - b * y ) / a;
                return new Point( (int) d, y );
            }
        }

        public override Point ModifyPoint( int x, int y )
        {//对图形的坐标进行修整，使其从X,Y运动
            if ( flag == true ) {
                return base.ModifyPoint( x, y );
            }
            // Snapping needs Points[2] to exist, so it applies only when counter is exactly 3.
            if ( counter == 3 ) {
                return CalPoint( x, y );
            } else {
                return new Point( x, y );
            }
        }

    }
}

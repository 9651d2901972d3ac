using System;
using System.Collections;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// Provides some utility functions, such as calculating the angle between two vectors, distance etc.
	/// </summary>
	public partial class MathUtil
	{
		public MathUtil()
		{
		}
		/// <summary>
		/// According to the specify angle around a point.
		/// </summary>
		/// <param name="point">the point that waiting for rotate.</param>
		/// <param name="center">the cent point.</param>
		/// <param name="angle">the specify angle.</param>
		/// <returns>the rotated point.</returns>
		public static Point affine(Point point, Point center, double angle)
		{
			return affine(new Point[] { point }, center, angle)[0];
		}
		/// <summary>
		/// According to the specify angle around a point.
		/// </summary>
		/// <param name="points">the points that waiting for rotate.</param>
		/// <param name="center">the cent point.</param>
		/// <param name="angle">the specify angle.</param>
		/// <returns>the rotated points.</returns>
		public static Point[] affine(Point[] points, Point center, double angle)
		{
			ArrayList returnL = new ArrayList();
			foreach (Point point in points)
			{
				double x = point.X - center.X;
				double y = point.Y - center.Y;
				// The angle is in radians, and the result is truncated rather than rounded, so
				// repeated rotations drift toward the center.
				int returnX = (int)(x * Math.Cos(angle) - y * Math.Sin(angle));
				int returnY = (int)(x * Math.Sin(angle) + y * Math.Cos(angle));
				returnX += center.X;
				returnY += center.Y;
				returnL.Add(new Point(returnX, returnY));
			}
			return (Point[])(returnL.ToArray(typeof(Point)));
		}
		/// <summary>
		/// caculate a side of the three point belong.
		/// </summary>
		/// <param name="p1">first point.</param>
		/// <param name="p2">second point.</param>
		/// <param name="p3">third point.</param>
		/// <returns>1 if positive, 0 if zero, -1 if negative.</returns>
		public static int Side(Point p1, Point p2, Point p3)
		{
			// This is twice the signed area of the triangle. The sign tells which side of p1→p2
			// point p3 lies on. int overflow is possible for large coordinates.
			int m = p1.X * (p2.Y - p3.Y) + p2.X * (p3.Y - p1.Y) + p3.X * (p1.Y - p2.Y);
			if (m > 0)
			{
				return 1;
			}
			else if (m < 0)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// caculate the angle between two vetors.
		/// </summary>
		/// <param name="a">a vector.</param>
		/// <param name="b">another vector.</param>
		/// <returns>the angle between a,b.return value between 0,pi</returns>
		public static double RadianBetweenPoint(Vector a, Vector b)
		{
			double dotProd = a.DotProduct(b);
			// If a vector has zero length this divides by zero. Rounding can also push the ratio
			// slightly past ±1, and then Acos returns NaN.
			double lengthProd = dotProd / (a.Length() * b.Length());
			return Math.Acos(lengthProd);
		}
		/// <summary>
		/// convert radian to angle
		/// </summary>
		/// <param name="radian">value between 0,pi</param>
		/// <returns>value between 0,180</returns>
		public static double RadianToAngle(double radian)
		{
			return radian * 180 / Math.PI;
		}
		/// <summary>
		/// convert angle to radian.
		/// </summary>
		/// <param name="angle">value between 0,180</param>
		/// <returns>value between 0,pi</returns>
		public static double AngleToRadian(double angle)
		{
			return Math.PI * angle / 180;
		}
		/// <summary>
		/// get a maxrectangle that fit the group of points.
		/// </summary>
		/// <param name="points">the points that need to fit.</param>
		/// <returns>the maxrectangle that fit the group of points.</returns>
		public static Rectangle maxRectangle(Point[] points)
		{
			// With an empty array the extremes are never replaced, and right - left overflows.
			int left = int.MaxValue;
			int top = int.MaxValue;
			int right = int.MinValue;
			int bottom = int.MinValue;
			foreach (Point p in points)
			{
				if (left > p.X)
				{
					left = p.X;
				}
				if (top > p.Y)
				{
					top = p.Y;
				}
				if (right < p.X)
				{
					right = p.X;
				}
				if (bottom < p.Y)
				{
					bottom = p.Y;
				}
			}
			return new Rectangle(left, top, right - left, bottom - top);
		}
		/// <summary>
		/// caculate an ellipse's points.
		/// </summary>
		/// <param name="x">ellipse's center point x.</param>
		/// <param name="y">ellipse's center point y.</param>
		/// <param name="width">ellipse shape.</param>
		/// <param name="height">ellipse shape.</param>
		/// <param name="angle">angel.</param>
		/// <param name="beginAngle">angel.</param>
		/// <param name="endAngle">angel.</param>
		/// <returns>the points of the ellipse.</returns>
		public static Point[] CalcEllipse(int x, int y, int width, int height, double angle, int beginAngle, int endAngle)
		{
			if (width <= 0 || height <= 0)
			{
				return null;
			}
			if (beginAngle > endAngle)
			{
				return null;
			}
			// The point count grows with the size, 2*(width+height). Example: width 30 and height
			// 20 gives 100 points.
			Point[] ptEllipseP = new Point[2 * (width + height)];
			int span = endAngle - beginAngle;
			for (int i = 0; i < ptEllipseP.Length; i++)
			{
				/*----从过起始角、终止角来计算位置的角度----*/
				double inddgreee = beginAngle + (double)i / (ptEllipseP.Length - 1) * span;
				double temp = AngleToRadian(inddgreee);
				/*----计算出ellipse上的点----*/
				double tempX = x + width * Math.Cos(temp);
				double tempY = y + height * Math.Sin(temp);
				ptEllipseP[i] = new Point((int)tempX, (int)tempY);
			}
			Point[] rotation = new Point[ptEllipseP.Length];
			for (int i = 0; i < ptEllipseP.Length; i++)
			{
				// The points are rotated about the center after sampling, which tilts the whole
				// arc by angle, given in radians.
				Point p = affine(ptEllipseP[i], new Point(x, y), angle);
				rotation[i] = new Point(p.X, p.Y);
			}
			return rotation;
		}
		/// <summary>
		/// get the gravity allowance .
		/// </summary>
		/// <returns>the allowance.</returns>
		public static int GetAllowance()
		{
			// This is the snapping tolerance. IsConcided compares it, doubled, with squared pixel
			// distance.
			return 4;
		}
		/// <summary>
		/// get a digit allowed(this is used for test two default values).
		/// </summary>
		/// <returns>the allowance.</returns>
		public static int DigitAllowed()
		{
			return 3;
		}
	}
}

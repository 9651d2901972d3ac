using System;

namespace Draw2
{
	/// <summary>
	/// A plane vector, used by MathUtil.RadianBetweenPoint.
	/// </summary>
	public class Vector
	{
		private double x, y;

		public Vector(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double DotProduct(Vector other)
		{
			return x * other.x + y * other.y;
		}

		public double Length()
		{
			return Math.Sqrt(x * x + y * y);
		}
	}
}

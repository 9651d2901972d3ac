/*
 * Specializes the regular polygon drawer with a side count of 4.
 */
namespace Draw2
{
	internal class SquareDrawer: RegularPolygonDrawer
	{
		public SquareDrawer() : base(4){}
	}
}

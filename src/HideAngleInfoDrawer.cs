using System.Collections;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// The angle mark without its value: two clicks, the vertex and the arc radius.
	/// </summary>
	class HideAngleInfoDrawer:ShowAngleInfoDrawer
	{
		public HideAngleInfoDrawer(ArrayList shapeList):base(shapeList)
		{
			NumberOfTops=2;
		}
		public HideAngleInfoDrawer(Point firstP,Point thirdP,int radius,float startA,float endA,float angleV)
			:base(firstP,thirdP,radius,startA,endA,angleV)
		{
			NumberOfTops=2;
		}
		public override ShapeDrawer NewShapeDrawer()
		{
			return new HideAngleInfoDrawer(shapeList);
		}
		protected override string TypeName()
		{
			return "hideangleinfodrawer";
		}
	}
}

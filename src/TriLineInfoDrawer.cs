/*
 * Variant of LineInfoDrawer whose SetMarkLine builds the mark points from the midpoint of the
 * first two MarkPoints, and whose SVG output is tagged "trilineinfodrawer".
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// TriLineInfoDrawer 
	/// </summary>
	class TriLineInfoDrawer:LineInfoDrawer
	{
		public TriLineInfoDrawer(ArrayList shapeList):base(shapeList)
		{
		}
	
		public TriLineInfoDrawer(Point firstP,Point secondP,Point thirdP):base(firstP,secondP,thirdP)
		{
			
		}

		//初始化MarkPoint为三个点,其实线段是端点和注解点的连线
		public override void SetMarkLine()
		{
			Point p1 = MarkPoints[0];
			Point p2 = MarkPoints[1];
			//c表示标志线段的长度
			float c = 3.0f;
			float a = p1.Y - p2.Y;
			float b = p2.X - p1.X;
			//注解点==两个端点的中点
			PointF point = new PointF((p1.X+p2.X)/2,(p1.Y+p2.Y)/2);
			//标志线段的两个点顶点
			PointF startPoint;
			PointF endPoint;

			// Both offsets lie along the segment, 3 units along its longer axis, so the division
			// always uses the larger of a and b. Example: (0,0)–(10,2) gives start (8,1.6) and end
			// (2,0.4).
			if((Math.Abs(a))>(Math.Abs(b)))
			{
				startPoint = new PointF(point.X-c*b/a,point.Y+c);
				endPoint = new PointF(point.X+c*b/a,point.Y-c);
			}
			else
			{
				startPoint = new PointF(point.X+c,point.Y-c*a/b);
				endPoint = new PointF(point.X-c,point.Y+c*a/b);
				
			}
			Points = new Queue();
			//求出标志线段的两个顶点
			this.CalculateMark(p1,p2,new Point((int)startPoint.X,(int)startPoint.Y));
			this.CalculateMark(p1,p2,new Point((int)endPoint.X,(int)endPoint.Y));
			this.CalculateMark(p1,p2,new Point((int)point.X,(int)point.Y));
		}

		/// <summary>
		/// 调用构造方法生成并返回一个新的Drawer
		/// </summary>
		/// <returns></returns>
		public override ShapeDrawer NewShapeDrawer()
		{
			return new TriLineInfoDrawer(shapeList);
		}

		public override void SVGDraw(XmlWriter SVGWriter)
		{
			SVGDrawMarkPoints(SVGWriter, "trilineinfodrawer");
			base.SVGDraw(SVGWriter);
			// Closes the innermost element still open after the two calls above; this method opens
			// none itself.
			SVGWriter.WriteEndElement();
		}


	}
}

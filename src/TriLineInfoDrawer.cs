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
			// (b, -a) is the direction along the segment. The tick is drawn across it, through the
			// midpoint, reaching about c = 3 along its main axis.
			float a = p1.Y - p2.Y;
			float b = p2.X - p1.X;
			//注解点==两个端点的中点
			PointF point = new PointF((p1.X+p2.X)/2,(p1.Y+p2.Y)/2);
			//标志线段的两个点顶点
			PointF startPoint;
			PointF endPoint;

			// The axis with the larger component is stepped by c, so the c*b/a or c*a/b ratio
			// never exceeds 1 and never divides by zero, unless both endpoints coincide.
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
			//开始的结点再经常也都是 <g></g>
			SVGWriter.WriteStartElement("g");

			//然后是<defs></defs>节点
			SVGWriter.WriteStartElement("defs");

			//开始对shape的描述
			SVGWriter.WriteStartElement("shape");

			//先是shape的属性<type></type>
			SVGWriter.WriteStartElement("type");		
			SVGWriter.WriteString("trilineinfodrawer");
			SVGWriter.WriteEndElement();

			//写出三个点
			SVGWriter.WriteStartElement("firstpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(MarkPoints[0].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(MarkPoints[0].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("secondpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(MarkPoints[1].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(MarkPoints[1].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("markpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(MarkPoints[2].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(MarkPoints[2].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
					//到这里就把<defs></defs>结束了

			SVGWriter.WriteEndElement();
			// The base writer's output sits inside this <g>, after <defs>; the final
			// WriteEndElement closes that <g>.
			base.SVGDraw(SVGWriter);
			//最后画线的最后一步结点
			SVGWriter.WriteEndElement();	
		}


	}
}

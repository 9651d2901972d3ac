/*
 * Marks the points that divide a segment into equal parts, as PredictLineDrawer does. Its SVG
 * output wraps those dots in a g element whose defs block records the type tag, both segment
 * endpoints and the part count. The second constructor takes known endpoints and starts already
 * complete.
 */
using System.Xml;
using System.Collections;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// 用于连接两点为n等份线段的那种情况
	/// </summary>
	class NPartsEqualDrawer:PredictLineDrawer
	{
		//开始一个图元该怎么实现
		public NPartsEqualDrawer(ArrayList shapeList,int nParts):base(shapeList,nParts)
		{
		}
		/// <summary>
		/// Starts complete with the given endpoints and no shape list to search.
		/// </summary>
		public NPartsEqualDrawer(Point p1,Point p2,int n):base(p1,p2,n)
		{
		}
		public override ShapeDrawer NewShapeDrawer()
		{
			return new NPartsEqualDrawer(shapeList,this.DivideNumber);
		}
		//n等分绘制
		//定义需要保存的属性有起点，终点，和绘制等份
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			// The nesting is g > defs > shape > type, sidepoint1{x,y}, sidepoint2{x,y},
			// equalparts. The circles from base.SVGDraw follow defs inside the same g, and the
			// final WriteEndElement closes it.
			SVGWriter.WriteStartElement("g");                 //开始图元设置
			SVGWriter.WriteStartElement("defs");				//用于描述我该怎么读取这个图元
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");				//图元类型
			SVGWriter.WriteString("npartsequaldrawer");
			SVGWriter.WriteEndElement();
			//其他图元的属性部分////////////////////////////////
			SVGWriter.WriteStartElement("sidepoint1");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(this.Points[0].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(this.Points[0].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("sidepoint2");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(this.Points[1].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(this.Points[1].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("equalparts");
			SVGWriter.WriteString(this.DivideNumber.ToString());
			SVGWriter.WriteEndElement();
			////属性部分结束
			SVGWriter.WriteEndElement();			//属性部分结束
			SVGWriter.WriteEndElement();			//属性定义结束
			//开始实际的图元绘制
			base.SVGDraw(SVGWriter);
			SVGWriter.WriteEndElement();
		}
	}
}

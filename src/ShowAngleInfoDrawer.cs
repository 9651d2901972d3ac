/*
 * An angle mark that always needs three clicks, so the degree label is always shown. It writes its
 * SVG with a defs block holding the vertex, label anchor, radius, both angles and the angle value
 * ahead of the drawn arc and text. The second constructor rebuilds a mark from those values with
 * counter at 3, so it is already complete and Draw uses the stored angles without searching
 * shapes.
 */
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	class ShowAngleInfoDrawer:AngleInfoDrawer
	{
		public ShowAngleInfoDrawer(ArrayList shapeList):base(shapeList,3)
		{
		}
		public ShowAngleInfoDrawer(Point firstP,Point thirdP,int radius,float startA,float endA,float angleV):base(null,3)
		{
			counter=3;
			Points[0]=firstP;
			Points[2]=thirdP;
			// The choosing click is not stored here, so the label anchor also fills its slot.
			Points[1]=thirdP;
			startAngle=startA;
			endAngle=endA;
			AngleValue=angleV;
			length=radius;
		}
		public override ShapeDrawer NewShapeDrawer()
		{
			return new ShowAngleInfoDrawer(shapeList);
		}
		/// <summary>
		/// The type name that XmlNodeReader reads this mark back by.
		/// </summary>
		protected virtual string TypeName()
		{
			return "showangleinfodrawer";
		}
		//绘制图元内容的部分
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			// The nesting is g > defs > shape > type, firstpoint{x,y}, thirdpoint{x,y}, radius,
			// startAngle, endAngle, angleValue. base.SVGDraw then writes the path and text inside
			// the same g.
			SVGWriter.WriteStartElement("g");                                    //开始图元设置
			SVGWriter.WriteStartElement("defs");				                 //用于描述我该怎么读取这个图元
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");								//图元类型
			SVGWriter.WriteString(TypeName());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("firstpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(this.Points[0].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(this.Points[0].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("thirdpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(this.Points[2].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(this.Points[2].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("radius");
			SVGWriter.WriteString(length.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("startAngle");
			SVGWriter.WriteString(startAngle.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("endAngle");
			SVGWriter.WriteString(endAngle.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("angleValue");
			SVGWriter.WriteString(AngleValue.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			//开始实际的图元绘制
			base.SVGDraw(SVGWriter);
			SVGWriter.WriteEndElement();
		}
	}
}

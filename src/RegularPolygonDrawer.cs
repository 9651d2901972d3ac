using System;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// A regular polygon of n sides from two clicks, the two ends of one side; the other vertices
	/// follow by turning that side through 2π/n at each vertex.
	/// </summary>
	class RegularPolygonDrawer:PolygonDrawer
	{
		public RegularPolygonDrawer(int tops):base(tops){}

		public RegularPolygonDrawer(int tops,Point startPoint,Point endPoint,double angle)
			:base(tops,angle,CalcVertices(tops,startPoint,endPoint)){}

		public override ShapeDrawer NewShapeDrawer()
		{
			return new RegularPolygonDrawer(numberOfTop);
		}

		//两点确定一条边之后，补上其余的顶点
		public override bool HasCompleted()
		{
			if(counter==2)
			{
				Point[] p=new Point[2];
				Array.Copy(points.ToArray(),p,2);
				Point[] vertices=CalcVertices(numberOfTop,p[0],p[1]);
				for(int i=2;i<numberOfTop;i++)
					points.Enqueue(vertices[i]);
				counter=numberOfTop;
			}
			return base.HasCompleted();
		}

		private static Point[] CalcVertices(int tops,Point startPoint,Point endPoint)
		{
			Point[] vertices=new Point[tops];
			double x=startPoint.X,y=startPoint.Y;
			double dx=endPoint.X-startPoint.X,dy=endPoint.Y-startPoint.Y;
			double turn=2*Math.PI/tops;
			for(int i=0;i<tops;i++)
			{
				vertices[i]=new Point((int)Math.Round(x),(int)Math.Round(y));
				x+=dx*Math.Cos(i*turn)-dy*Math.Sin(i*turn);
				y+=dx*Math.Sin(i*turn)+dy*Math.Cos(i*turn);
			}
			return vertices;
		}

		/// <summary>
		/// Saves the vertex count, the two ends of the first side and the angle, the order that
		/// XmlNodeReader reads them in.
		/// </summary>
		public override void SVGDraw(XmlWriter SVGWriter)
		{
			Point[] p=new Point[2];
			Array.Copy(points.ToArray(),p,2);
			SVGWriter.WriteStartElement("g");
			SVGWriter.WriteStartElement("defs");
			SVGWriter.WriteStartElement("shape");
			SVGWriter.WriteStartElement("type");
			SVGWriter.WriteString("regularpolygon");
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("pointNumber");
			SVGWriter.WriteString(numberOfTop.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("startpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(p[0].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(p[0].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("endpoint");
			SVGWriter.WriteStartElement("x");
			SVGWriter.WriteString(p[1].X.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("y");
			SVGWriter.WriteString(p[1].Y.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteStartElement("angle");
			SVGWriter.WriteString(angle.ToString());
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
			SVGDrawPolygon(SVGWriter);
			SVGWriter.WriteEndElement();
		}
	}
}

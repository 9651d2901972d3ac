/*
 * Places a short tick across an edge of an existing shape. Built with the shape list, it waits for
 * a click: NextPoint calls FindLine, which collects the edges of every shape and keeps the first
 * segment that holds the click, storing its two ends and the click in MarkPoints. Built from three
 * points instead, it starts complete. SetMarkLine turns MarkPoints into a tick pair in the Points
 * queue; Draw and SetPos call it, and GetDrawArea, IsIncluded and SVGDraw read the queue as it was
 * last filled. NumberOfTop returns 0, so FindLine never collects edges from another tick.
 */
using System;
using System.Collections;
using System.Xml;
using System.Drawing;
namespace Draw2
{
    /// <summary>
    /// LineInfoDrawer 。
    /// </summary>
    class LineInfoDrawer:ShapeDrawer,Drawable
    {
        /// <summary>
        /// Shapes searched for an edge; this stays null when the three-point constructor is used.
        /// </summary>
        protected ArrayList shapeList;
        //标记的线段
        protected Queue Points;
        protected Point currentPoint;
        /// <summary>
        /// Slots 0 and 1 hold the edge ends and slot 2 holds the clicked point.
        /// </summary>
        protected Point[] MarkPoints;
        /// <summary>
        /// 0 while waiting for a click on an edge, 1 after a hit, and 3 when built from points;
        /// HasCompleted treats any positive value as done.
        /// </summary>
        protected int counter=0;
        /// <summary>
        /// Half the tick length: each tick runs this far out on each side of the edge.
        /// </summary>
        protected float length=3f;//标记线段长略大于边的长度
        /// <summary>
        /// Largest perpendicular distance, in pixels, at which a click still counts as being on an
        /// edge.
        /// </summary>
        protected double errorAllow=1.0;
        public LineInfoDrawer(ArrayList currentList)
        { //当前的Shapelist
            counter=0;
            Points=new Queue();
            MarkPoints=new Point[3];
            shapeList=currentList;
        }
        public LineInfoDrawer(Point firstP,Point secondP,Point thirdP)
        {
            MarkPoints=new Point[3];
            MarkPoints[0]=firstP;
            MarkPoints[1]=secondP;
            MarkPoints[2]=thirdP;
            counter=3;
            // No shape list is needed here, because counter 3 makes NextPoint skip FindLine.
            shapeList=null;
            Points=new Queue();
        }
        private bool IsConcided(Point p1,Point p2)
        {//两个点是否重合，之间差值小于2从误差允许
            // The squared distance is compared against twice MathUtil.GetAllowance(), so no square
            // root is taken.
            return Math.Pow(p1.X-p2.X,2)+Math.Pow(p1.Y-p2.Y,2)<2*MathUtil.GetAllowance();
        }
        private bool BetweenLine(Point p1,Point p2,Point test)
        {
            bool flag=true;
            // A product that is zero or negative means test lies between the ends on that axis,
            // and both axes must pass, so the horizontal edge (0,0)-(10,0) fails at (5,1); being
            // close to either end overrides both checks.
            if ((p1.X-test.X)*(p2.X-test.X)>0)flag=false;
            if ((p1.Y-test.Y)*(p2.Y-test.Y)>0)flag= false;
            if (IsConcided(p1,test)) flag= true;
            if (IsConcided(p2,test)) flag=true;
            return flag;
        }
        private double Distance(Point first,Point second,Point center)
        {
            // A, B and C define the line Ax + By + C = 0 through both points; the result is |A·x +
            // B·y + C| / sqrt(A² + B²), or 0 when the two points coincide.
            double A=first.Y-second.Y;
            double B=second.X-first.X;
            double C=second.Y*first.X-second.X*first.Y;
            if ((Math.Pow(A,2)+Math.Pow(B,2))>0)
            {
                double v=(A*center.X+B*center.Y+C)/Math.Sqrt(Math.Pow(A,2)+Math.Pow(B,2));
                v=Math.Abs(v);
                return v;
            }
            return 0;
            
        }
        /// <summary>
        /// Enqueues the two ends of a tick of length 2·length along the edge's normal (A, B); for
        /// the edge (0,0)-(10,0), A = 0 and B = 10, so the else branch gives foot (mark.X, 0), temp
        /// = 3, and ends (mark.X, 3) and (mark.X, -3).
        /// </summary>
        protected void CalculateMark(Point first,Point second,Point mark)
        {
            float A=first.Y-second.Y;
            float B=second.X-first.X;
            float C=second.Y*first.X-second.X*first.Y;
            // A zero-length edge adds nothing to the queue.
            if ((Math.Pow(A,2)+Math.Pow(B,2))>0)
            {
                PointF footPoint;
                // The branch divides by whichever of |A| and |B| is larger, keeping the divisor
                // away from zero: steep edges are met on the mark's row and flat edges on its
                // column.
                if (Math.Abs(A)>Math.Abs(B))
                {//y=(-c-bx)/a;
                    footPoint=new PointF(((-C-B*mark.Y)/A),mark.Y);
                    // temp is the X part of a step along the normal, scaled so that the whole step
                    // is exactly length long.
                    float temp=(float)(length*Math.Abs(A)/Math.Abs(Math.Sqrt(Math.Pow(A,2)+Math.Pow(B,2))));
                    PointF StPoint=new PointF(footPoint.X+temp,footPoint.Y+B*temp/A);
                    temp=0-temp;
                    PointF EndPoint=new PointF(footPoint.X+temp,footPoint.Y+B*temp/A);
                    // Both ends are truncated to whole pixels.
                    Points.Enqueue(new Point((int)StPoint.X,(int)StPoint.Y));
                    Points.Enqueue(new Point((int)EndPoint.X,(int)EndPoint.Y));
                }
                else
                {//x=(-c-ay)/b;
                    footPoint=new PointF(mark.X,(-C-A*mark.X)/B);
                    float temp=(float)(length*Math.Abs(B)/Math.Abs(Math.Sqrt(Math.Pow(A,2)+Math.Pow(B,2))));
                    PointF StPoint=new PointF(footPoint.X+temp*A/B,footPoint.Y+temp);
                    temp=0-temp;
                    PointF EndPoint=new PointF(footPoint.X+temp*A/B,footPoint.Y+temp);   
                    Points.Enqueue(new Point((int)StPoint.X,(int)StPoint.Y));
                    Points.Enqueue(new Point((int)EndPoint.X,(int)EndPoint.Y));
                }
            }
        }
        private bool Online(Point first,Point second,Point test)
        {
            // A click counts only if it passes the box check and its perpendicular distance is
            // below errorAllow.
            if(BetweenLine(first,second,test))
            {
                if (Distance(first,second,test)<errorAllow)
                {
                    return true;
                }                 
                else  
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        protected bool FindLine(int x,int y)
        {//find and save the line info
            // Edges are gathered as consecutive pairs in tempQue, so entries 2k and 2k+1 are the
            // ends of edge k.
            Queue tempQue=new Queue();
            foreach(ShapeDrawer sd in shapeList)
            {
                // Shapes with more than two vertices are closed, so the last vertex is joined back
                // to the first; line graphs and splines stay open.
                if (sd.NumberOfTop()>2)
                {
                    Queue temp=sd.GetDrawPoint();
                    Point[] points=new Point[temp.Count];
                    Array.Copy(temp.ToArray(),0,points,0,temp.Count);
                    for(int i=0;i<points.Length-1;i++)
                    {
                        tempQue.Enqueue(points[i]);
                        tempQue.Enqueue(points[i+1]);
                    }
                    if (!(sd is LineGraphDrawer || sd is SplineDrawer))
                    {
                        tempQue.Enqueue(points[points.Length-1]);
                        tempQue.Enqueue(points[0]);
                    }
                }
                // A two-point shape gives a single edge from its first two draw points; shapes
                // reporting fewer than two tops give no edges.
                if (sd.NumberOfTop()==2)
                {
                    Queue temp=sd.GetDrawPoint();
                    Point[] points=new Point[temp.Count];
                    Array.Copy(temp.ToArray(),0,points,0,temp.Count);
                    tempQue.Enqueue(points[0]);
                    tempQue.Enqueue(points[1]);
                }
            }
            Point[] totalPoints=new Point[tempQue.Count];
            Array.Copy(tempQue.ToArray(),0,totalPoints,0,tempQue.Count);
            int len=totalPoints.Length;
            int i1;
            // Edges are tried in shape-list order and the first hit wins; on a miss, MarkPoints
            // keeps its old values.
            for(i1=0;i1<len/2;i1++)
            {
                if (Online(totalPoints[2*i1],totalPoints[2*i1+1],new Point(x,y)))
                {
                    //得到垂足和标记线段的两端点
                    MarkPoints[0]=totalPoints[2*i1];
                    MarkPoints[1]=totalPoints[2*i1+1];
                    MarkPoints[2]=new Point(x,y);
                    return true;
                } 
            }
            return false;
        }
        public virtual void SetMarkLine()
        {
            // A new queue each time stops ticks from piling up; the queue holds tick ends in
            // pairs.
            Points=new Queue();
            CalculateMark(MarkPoints[0],MarkPoints[1],MarkPoints[2]);
        }
        public virtual void NextPoint(int x,int y)
        {
            // Only the first hit matters: a miss leaves counter at 0 so the next click tries
            // again, and after a hit later clicks are ignored.
            if (counter==0)
            {
                bool isOn=FindLine(x,y);
                if (isOn)
                {
                    counter=1;
                }
            }
        }
        public void CurrentPoint(int x,int y)
        {
            currentPoint=new Point(x,y);
        }
        public virtual Point ModifyPoint(int x,int y)
        {
            return new Point(x,y);
        }
        public virtual bool HasCompleted()
        {
            if (counter>0)return true;
            else return false;
        }
		

        #region 复制操作接口
        public virtual ShapeDrawer NewShapeDrawer()
        {
            // The new tool shares the same shape list and starts again at counter 0.
            return new LineInfoDrawer(shapeList);
        }
		
        public virtual Rectangle GetDrawArea()
        {
            // Bounds the tick ends; before SetMarkLine has run the queue is empty, and an empty
            // Rectangle is returned.
            int count=Points.Count;
            Point[] points=new Point[count];
            Array.Copy(Points.ToArray(),0,points,0,count);
            if (count>0)
            {
                int maxx=points[0].X,maxy=points[0].Y,minx=points[0].X,miny=points[0].Y;
                for(int i=1;i<count;i++)
                {
                    if (points[i].X<minx) minx=points[i].X;
                    if (points[i].X>maxx) maxx=points[i].X;
                    if (points[i].Y<miny) miny=points[i].Y;
                    if (points[i].Y>maxy) maxy=points[i].Y;
                }
                return new Rectangle(minx,miny,maxx-minx,maxy-miny);
            }
            return new Rectangle();
        }

        public bool IsIncluded(int X,int Y)
        {
            Rectangle rect=GetDrawArea();
            // The bounds are inclusive, so a click exactly on the box edge counts as inside.
            if (X<rect.X || X>rect.Right || Y<rect.Y || Y>rect.Bottom)
                return false;
            return true;
        }

        /// <summary>
        /// Moves the stored mark points, and the tick points with them.
        /// </summary>
        public virtual void SetPos(int dx,int dy)
        {
            if (HasCompleted())
            {
                for(int i=0;i<3;i++)
                {
                    // Point is a struct, but indexing the array reaches the element itself, so
                    // Offset changes the stored point.
                    MarkPoints[i].Offset(dx,dy);
                }
                // Works out the ticks again at their new position.
                SetMarkLine();
            }
        }
		
        public void SetAngle(double angle)
        {
        }
		
        public int NumberOfTop()
        {
            // Returning 0 means FindLine collects no edges from tick marks and never calls the
            // GetDrawPoint below, which returns null.
            return 0;
        }

        public Queue GetDrawPoint()
        {
            return null;
        }

        public void DrawInfo(DrawTarget target)
        {
        }


        public void Scale(double Value)
        {
        }		
        #endregion		

        public void EnableRotateCenter(bool bEnable)
        {
        }

        public void SetRotateCenter(int cx,int cy)
        {
        }

        #region DRAW
        public virtual void Draw(DrawTarget dt)
        {
            if (HasCompleted())
            {
                // The tick points are worked out again on each draw, so they follow the mark points.
                SetMarkLine();
                Point[] points=new Point[Points.Count];
                Array.Copy(Points.ToArray(),0,points,0,Points.Count);
                // Each pair of queued points forms one tick line.
                for(int i=0;i<Points.Count/2;i++)
                {
                    dt.DrawLine(points[2*i],points[2*i+1]);
                }
            }
        }

        public virtual void SVGDraw(XmlWriter SVGWriter)
        {         
            // Writes one line element per tick pair and nothing for an empty queue; the caller
            // supplies the surrounding g element.
            int n=Points.Count;
            Point[] tmpPoints=new Point[n];
            Array.Copy(Points.ToArray(),0,tmpPoints,0,n);            
            if (n>0)
            {
                for(int i=0;i<n/2;i++)
                {
                    SVGWriter.WriteStartElement("line");
                    SVGWriter.WriteAttributeString("fill","none");
                    SVGWriter.WriteAttributeString("stroke","black");
                    SVGWriter.WriteAttributeString("stroke-width","1");
                    SVGWriter.WriteAttributeString("x1",tmpPoints[i*2].X.ToString());
                    SVGWriter.WriteAttributeString("y1",tmpPoints[i*2].Y.ToString());
                    SVGWriter.WriteAttributeString("x2",tmpPoints[i*2+1].X.ToString());
                    SVGWriter.WriteAttributeString("y2",tmpPoints[i*2+1].Y.ToString());
                    SVGWriter.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Opens the g element of a tick mark and writes its type and three MarkPoints in defs, so
        /// it can be read back; the caller writes the tick lines and closes the g element.
        /// </summary>
        protected void SVGDrawMarkPoints(XmlWriter SVGWriter,string type)
        {
            SVGWriter.WriteStartElement("g");
            SVGWriter.WriteStartElement("defs");
            SVGWriter.WriteStartElement("shape");
            SVGWriter.WriteStartElement("type");
            SVGWriter.WriteString(type);
            SVGWriter.WriteEndElement();
            // These names and their order match the defs that FreeLineInfoDrawer.SVGDraw writes.
            string[] names={"firstpoint","secondpoint","markpoint"};
            for(int i=0;i<3;i++)
            {
                SVGWriter.WriteStartElement(names[i]);
                SVGWriter.WriteStartElement("x");
                SVGWriter.WriteString(MarkPoints[i].X.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteStartElement("y");
                SVGWriter.WriteString(MarkPoints[i].Y.ToString());
                SVGWriter.WriteEndElement();
                SVGWriter.WriteEndElement();
            }
            SVGWriter.WriteEndElement();
            SVGWriter.WriteEndElement();
        }
        #endregion
    }
}

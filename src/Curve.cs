/*
 * Builds an elliptical arc from four clicks and turns it into drawing calls, SVG output and a hit
 * test. NextPoint fills Points in order (the centre, a point whose offsets give ellipseWidth and
 * ellipseHeight, then a start and an end point whose angles are stored), and counter tracks the
 * stage until HasCompleted is true at 4. Until then Draw and DrawInfo preview the current stage
 * with the pointer position stored by CurrentPoint. Rotation is either the shape's own angle about
 * Points[0] or, while the rotate centre is disabled, an extra RotateAngle about RotateCenter that
 * EnableRotateCenter later folds in. getArcPoints samples the ellipse and keeps the samples
 * between the start and end directions, and SVGDraw writes them as a path.
 */
using System; 
using System.Collections; 
using System.Xml; 
using System.Drawing; 
using System.Drawing.Imaging; 
using System.Drawing.Drawing2D; 

namespace Draw2 
{
	internal class FourPointCircularDrawer:ShapeDrawer,Drawable
	{
        /// <summary>
        /// Points taken so far, from 0 to 4; the four-argument constructor sets it to 4, so that
        /// shape counts as complete at once.
        /// </summary>
        protected int counter;
        protected Point[] Points;
		/// <summary>
		/// Own rotation about Points[0]; RotatePoint and getPoints pass it to Math.Cos and
		/// Math.Sin, so it is in radians there.
		/// </summary>
		protected double  angle;	
        protected Point currentPoint;
        /// <summary>
        /// Absolute x and y offsets of Points[1] from Points[0], that is the semi-axes; the
        /// previews double them through getWidthHeight.
        /// </summary>
        protected int ellipseWidth,ellipseHeight;
		/// <summary>
		/// beginAngle lies in [0,360); endAngle can reach up to 720 after NextPoint adds a turn to
		/// keep it above beginAngle.
		/// </summary>
		protected double beginAngle,endAngle;
		protected Point RotateCenter;
		protected double RotateAngle;
		protected Point[] transeformedPoints;
		protected bool RotateCenterEnabled = true;
      
        public FourPointCircularDrawer() 
        {
            Points = new Point[4];
        }
        public FourPointCircularDrawer(Point[] TopPoints, double angles,
			double beginAngles,  double endAngles)
		{
			Points = TopPoints; 
			angle = angles;
			beginAngle = beginAngles;
			endAngle = endAngles;
			
			// Points keeps the caller's array itself, so later SetPos or Scale calls change that
			// array too.
			counter = 4;
		}

		/// <summary>
		/// Inclusive test on degrees; when start &gt; end the arc wraps through 0°, so start 300
		/// and end 60 accept 10 but reject 200. Equal start and end return false for every test
		/// angle.
		/// </summary>
		public bool IsOnCircularArc(double startAngle, double endAngle, double testAngle)
		{
			bool fRet = false;
			if ( startAngle < endAngle )
			{
				if ( startAngle <= testAngle && testAngle <= endAngle )
				{
					fRet = true;
				}
				else
				{
					fRet = false;
				}
			}
			else if ( startAngle > endAngle )
			{
				if ( startAngle <= testAngle || testAngle <= endAngle )
				{
					fRet = true;
				}
				else
				{
					fRet = false;
				}
			}
			return fRet;
		}

		/// <summary>
		/// Full box size for an ellipse centred at cent through sta: sta (10,5) and cent (4,1) give
		/// (12,8).
		/// </summary>
		public Point getWidthHeight(Point sta, Point cent)
		{
			int width = 2*Math.Abs(sta.X - cent.X);
			int height = 2*Math.Abs(sta.Y - cent.Y);
			
			return new Point(width, height);
		}

		/// <summary>
		/// Distance rounded to the nearest integer: offsets (3,4) give 5.
		/// </summary>
		public int getRadius(Point sta, Point cent)
		{
			int dx = Math.Abs(sta.X - cent.X);
			int dy = Math.Abs(sta.Y - cent.Y);

			double Radius = Math.Sqrt(Math.Pow(dx,2) + Math.Pow(dy,2));
			return (int)Math.Round(Radius);
		}


		/// <summary>
		/// Samples the ellipse with semi-axes width and height around Points[0] and rotates each
		/// sample by angle about that centre. The result holds 4*width+3 points in rising Atan2
		/// order from (+width,0) round to the same point again, with the axis points repeated where
		/// the quadrants meet.
		/// </summary>
		public Point[] getPoints(int width, int height)
		{
			Point sta = Points[0];
			Point end = Points[1];

			double[,] tempPoints = new double[2, 4*width+3];
			int i = 0;
			// One pass per integer x from width down to 0 fills all four quadrants, mirroring x
			// and y into the index ranges 0..w, w+1..2w+1, 2w+1..3w+1 and 3w+2..4w+2.
			for(int x = width; x >= 0; x--)
			{
				int newx = x;
				double newy = height * (Math.Sqrt(Math.Pow(width,2)-Math.Pow(newx,2)) / width);

				tempPoints[0,i] = sta.X + newx;
				tempPoints[1,i] = sta.Y + newy;

				tempPoints[0,(2*width+1)-i] = sta.X - newx;
				tempPoints[1,(2*width+1)-i] = sta.Y + newy;

				tempPoints[0,2*width+1+i] = sta.X - newx;
				tempPoints[1,2*width+1+i] = sta.Y - newy;

				tempPoints[0,4*width+2-i] = sta.X + newx;
				tempPoints[1,4*width+2-i] = sta.Y - newy;
				i++;

			}

			Point[] result = new Point[4*width+3];
			i = 0;
			
			for(int j = 0; j < 4*width+3; j++)
			{
				double dx = tempPoints[0,j] - sta.X;
				double dy = tempPoints[1,j] - sta.Y;

				int newx = (int)(dx*Math.Cos(angle) - dy*Math.Sin(angle));
				int newy = (int)(dx*Math.Sin(angle) + dy*Math.Cos(angle));

				newx += sta.X;
				newy += sta.Y;

				result[i++] = new Point(newx, newy);
			}

			return result;
		}


		/// <summary>
		/// A click at stage 1 equal to Points[0], or at stage 3 equal to Points[2], is ignored and
		/// counter stays as it is; at counter 4 or more no branch matches.
		/// </summary>
		public void NextPoint(int x, int y)
        {
			bool fNext = false;
            if (counter == 0)
            {
                Points[0] = new Point(x,y);
                fNext = true;
            }
            else if(counter == 1 && (!Points[0].Equals(new Point(x,y))))
            {
                Points[1] = new Point(x,y);
                ellipseWidth = Math.Abs(Points[1].X - Points[0].X);
                ellipseHeight = Math.Abs(Points[1].Y - Points[0].Y);
                fNext = true;
            }
			else if (counter == 2)
			{
				Points[2] = new Point(x,y);
				
				Point tempPoint = new Point(Points[2].X - Points[0].X, Points[2].Y - Points[0].Y);
				// Scaling dy by width/height gives the ellipse's parametric angle, not the point's
				// direction: with width 40, height 20 and offset (20,10), Atan2(20,20) gives 45°
				// where the direction is about 26.6°.
				double ratio = (double)ellipseWidth/(double)ellipseHeight;
				double tempradian = Math.Atan2(tempPoint.Y*ratio, tempPoint.X);
				
				beginAngle = MathUtil.RadianToAngle(tempradian);
				if(beginAngle < 0)
					beginAngle += 360;

				fNext = true;
			}
			else if (counter == 3 && (!Points[2].Equals(new Point(x, y))))
			{
				Points[3] = new Point(x,y);

				Point tempPoint = new Point(Points[3].X - Points[0].X, Points[3].Y - Points[0].Y);
				double ratio = (double)ellipseWidth/(double)ellipseHeight;
				double tempradian = Math.Atan2(tempPoint.Y*ratio, tempPoint.X);

				endAngle = MathUtil.RadianToAngle(tempradian);
				if ( endAngle < 0 )
					endAngle += 360;

				// Keeps beginAngle <= endAngle: an end below the start is taken a turn on, so the
				// sweep runs from the start through 0° to the end, as getArcPoints does.
				if (beginAngle > endAngle)
				{
					endAngle += 360;
				}
				fNext = true;

			}
			
			// counter advances only when a point was accepted, so the stage order is kept.
			if ( fNext == true )
				counter++;


		}

		public void CurrentPoint(int x, int y)
		{
			currentPoint = new Point(x, y);
		}

		/// <summary>
		/// Base version passes the pointer through; the ellipse arc subclass snaps it to the
		/// ellipse.
		/// </summary>
		public virtual Point ModifyPoint(int x, int y)
		{
			return new Point(x, y);
		}

		public bool HasCompleted()
		{
			if ( counter >= 4 )
				return true;
			return false;
		}


		/// <summary>
		/// Base defaults, which the ellipse arc subclass overrides: an empty area, never hit, and
		/// (further down) nothing drawn.
		/// </summary>
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new FourPointCircularDrawer();
		}
		public virtual Rectangle GetDrawArea()
		{
			return new Rectangle();
		}
		public virtual bool IsIncluded(int X,int Y )
		{

			return false;
		}


		/// <summary>
		/// Offset changes each element in place because an array element of a struct type is a
		/// variable, not a copy.
		/// </summary>
		public void SetPos(int dx, int dy)
		{
		 	
			for(int i=0; i < 4 ; i++)
			{
				Points[i].Offset(dx,dy);
			}
		}

		/// <summary>
		/// The angle goes to the own rotation while the rotate centre is enabled, otherwise to the
		/// rotation about RotateCenter.
		/// </summary>
		public void SetAngle(double angle)
		{
			if (RotateCenterEnabled)
			{
				this.angle = angle;
			}
			else
				RotateAngle = angle;

		}

		/// <summary>
		/// Re-enabling folds the rotation about RotateCenter into the shape. All four points move
		/// with the centre, moved by affine, and the angle grows by RotateAngle, so later drawing
		/// uses only the own-centre rotation.
		/// </summary>
		public void EnableRotateCenter(bool bEnable)
		{
			if (bEnable)
			{
				Point p = MathUtil.affine(Points[0], RotateCenter, RotateAngle);
				SetPos(p.X - Points[0].X, p.Y - Points[0].Y);
				angle += RotateAngle;
				RotateAngle = 0;
			}
			RotateCenterEnabled = bEnable;
		}

		public void SetRotateCenter(int cx, int cy)
		{
			RotateCenter = new Point(cx, cy);
		}

		/// <summary>
		/// Scales about the origin (0,0), not about the centre, truncating: (15,7) by 0.5 becomes
		/// (7,3).
		/// </summary>
		public void Scale(double Value)
		{
			Point temp = new Point(0, 0);
			
			for(int i = 0; i < 4; i++)
			{
				temp = Points[i];
				Points[i] = new Point((int)(temp.X*Value), (int)(temp.Y*Value));
			}

			ellipseWidth = (int)(ellipseWidth*Value);
			ellipseHeight = (int)(ellipseHeight*Value);
		}

		public virtual void DrawInfo(DrawTarget target)
		{
			// While choosing the end point, shows the turn from the start direction to the pointer
			// in degrees, folded into [0,360): start at offset (10,0) and pointer at (0,10) give
			// 90.
			if (counter == 3)
			{
				Point sourcePoint = Points[0];
				Point destPoint = Points[2];
				Point secondPoint = currentPoint;

				double dist1= Math.Atan2(destPoint.Y - sourcePoint.Y, destPoint.X - sourcePoint.X);
				double dist2 = Math.Atan2(secondPoint.Y - sourcePoint.Y, secondPoint.X - sourcePoint.X);
				double result = dist2-dist1;
			
				if(result<0)result=2*Math.PI+result;
				result *= 180/Math.PI;
			
				result = Math.Round(result, MathUtil.DigitAllowed());
				target.DrawString(result.ToString(), sourcePoint.X, sourcePoint.Y);
			}
		}

		public int NumberOfTop()
		{
			return 1;
		}

		public Queue GetDrawPoint()
		{
			return new Queue();
		}

		/// <summary>
		/// With the rotate centre enabled, Points[0] maps to itself, so the centre stays put and
		/// the other points turn around it.
		/// </summary>
		protected Point[] GetTransformedPoint()
		{
			Point[] TransformedPoints = new Point[Points.Length];
			
			for (int i = 0; i < Points.Length; i++)
			{
				if (RotateCenterEnabled)
				{
					TransformedPoints[i] = RotatePoint(Points[0], Points[i], angle);
				}
				else
				{
					// The own turn about Points[0], then the shared turn about RotateCenter, as
					// EnableRotateCenter bakes them in.
					TransformedPoints[i] = MathUtil.affine(RotatePoint(Points[0], Points[i], angle), RotateCenter, RotateAngle);
				}
			}
			transeformedPoints = TransformedPoints;
			return TransformedPoints;
		}

		public Point[] getArcPoints(int width, int height)
		{
			// This local Points hides the field, so every index below refers to the transformed
			// points.
			Point[] Points = GetTransformedPoint();
			transeformedPoints = Points;
			Point sta = Points[0];
			
			// Same sampling as getPoints around the transformed centre, but the samples themselves
			// are not rotated.
			double[,] tempPoints = new double[2, 4*width+3];
			int i = 0;
			for(int x = width; x >= 0; x--)
			{
				int newx = x;
				double newy = height * (Math.Sqrt(Math.Pow(width,2)-Math.Pow(newx,2)) / width);

				tempPoints[0,i] = sta.X + newx;
				tempPoints[1,i] = sta.Y + newy;

				tempPoints[0,(2*width+1)-i] = sta.X - newx;
				tempPoints[1,(2*width+1)-i] = sta.Y + newy;

				tempPoints[0,2*width+1+i] = sta.X - newx;
				tempPoints[1,2*width+1+i] = sta.Y - newy;

				tempPoints[0,4*width+2-i] = sta.X + newx;
				tempPoints[1,4*width+2-i] = sta.Y - newy;
				i++;

			}
			
			// Start and end are the plain directions of the transformed points in degrees within
			// [0,360), not the ratio-scaled angles NextPoint stores.
			double StartRadian = Math.Atan2(Points[2].Y - sta.Y, Points[2].X - sta.X);
			double EndRadian = Math.Atan2(Points[3].Y - sta.Y, Points[3].X - sta.X);
			
			StartRadian *= 180/Math.PI;
			if(StartRadian<0) StartRadian = 360+StartRadian;

			EndRadian *= 180/Math.PI;
			if(EndRadian<0) EndRadian = 360+EndRadian;


			int j = 0;
			double[ , ] tempArray = new double[2,4*width+3];

			// When the arc crosses 0°, the samples kept in index order form two runs: from 0° up
			// to the end, then from the start up to 360°.
			if(IsOnCircularArc(StartRadian, EndRadian, 0))
			{
				int turnPoint = -1;
				for(i = 0; i < 4*width+3; i++)
				{
					double dx = tempPoints[0,i] - sta.X;
					double dy = tempPoints[1,i] - sta.Y;
			
					double radian = Math.Atan2(dy, dx);

					radian *= 180/Math.PI;

					if(radian < 0) radian = 360+radian;
					if (radian > 360) radian -= 360; 

					if(IsOnCircularArc(StartRadian, EndRadian, radian))
					{
						tempArray[0, j] = dx + sta.X;
						tempArray[1, j] = dy + sta.Y;
						j++;
					}						
					else if (turnPoint == -1)
					{
						// Records the last index of the first run, at the first sample that falls
						// off the arc.
						turnPoint = j - 1;
					}
				}


				// Reversing each run on its own joins them into one unbroken run going from the
				// end angle down through 0° and 360° to the start angle. If no sample falls off,
				// turnPoint stays -1 and only the second loop runs, reversing the whole list.
				for(int ii = 0; ii < (turnPoint+1)/2; ii++)
				{
					double tempx = tempArray[0, ii];
					double tempy = tempArray[1, ii];

					tempArray[0, ii] = tempArray[0, turnPoint-ii];
					tempArray[1, ii] = tempArray[1, turnPoint-ii];
					tempArray[0, turnPoint-ii] = tempx;
					tempArray[1, turnPoint-ii] = tempy;
				}


				turnPoint++;
				for(i = turnPoint; i < (turnPoint+j)/2; i++)
				{
					double tempx = tempArray[0, i];
					double tempy = tempArray[1, i];

					tempArray[0, i] = tempArray[0, turnPoint+j-1-i];
					tempArray[1, i] = tempArray[1, turnPoint+j-1-i];
					tempArray[0, turnPoint+j-1-i] = tempx;
					tempArray[1, turnPoint+j-1-i] = tempy;
				}
			}
			else
			{
				// Without a wrap the kept samples already run from start to end in rising angle
				// order.
				for(i = 0; i < 4*width+3; i++)
				{
					double dx = tempPoints[0,i] - sta.X;
					double dy = tempPoints[1,i] - sta.Y;
			
					double radian = Math.Atan2(dy, dx);
					radian *= 180/Math.PI;

					if(radian < 0) radian = 360+radian;

					if (radian > 360) radian -= 360;

					if(IsOnCircularArc(StartRadian, EndRadian, radian))
					{
						tempArray[0, j] = dx + sta.X;
						tempArray[1, j] = dy + sta.Y;
						j++;
					}					
				}
			}


			// Coordinates are truncated toward zero when turned back into Points.
			Point[] result = new Point[j];
			i = 0;
			
			for(int k = 0; k < j; k++)
			{
				double newx = tempArray[0, k];
				double newy = tempArray[1, k];

				result[i++] = new Point((int)newx, (int)newy);
			}

			return result;

		}

		public virtual void Draw(DrawTarget dt)
		{
		
		}

		/// <summary>
		/// Rotation in radians about center with each coordinate truncated: center (0,0), (10,0)
		/// and π/2 give (0,10).
		/// </summary>
		public Point RotatePoint(Point center, Point rotateP, double angle)
		{
			int dx = rotateP.X - center.X;
			int dy = rotateP.Y - center.Y; 

			int newx = (int)(dx*Math.Cos(angle) - dy*Math.Sin(angle));
			int newy = (int)(dx*Math.Sin(angle) + dy*Math.Cos(angle));

			newx += center.X;
			newy += center.Y;

			return new Point(newx, newy);
		}

        public virtual void SVGDraw(XmlWriter SVGWriter)
        {
        }
		
	}

	/// <summary>
	///  For ellipse Arc shape
	/// </summary>
	internal class FourPointEllipseArcDrawer:FourPointCircularDrawer
	{
        public FourPointEllipseArcDrawer()
        {}
		/// <summary>
		/// Height comes before width in this parameter list.
		/// </summary>
		public FourPointEllipseArcDrawer(Point[] TopPoints, double angles, 
			double beginAngle, double endAngle, int EllipseH, int EllipseW):
			base(TopPoints, angles, beginAngle, endAngle)
		{
			ellipseWidth = EllipseW;
			ellipseHeight = EllipseH;
		}

		/// <summary>
		/// Moves currentP along its ray from center onto the ellipse whose semi-axes are the
		/// offsets of start, using r = ab/sqrt((b cos θ)² + (a sin θ)²). Centre (0,0), start (4,3),
		/// currentP (10,0): a=4, b=3, θ=0, C=12/3=4, giving (4,0).
		/// </summary>
		public Point CalcModifyPoint(Point center, Point start, Point currentP)
		{
			Point ps = getWidthHeight(start, center);
	
			double radian = Math.Atan2(currentP.Y - center.Y, currentP.X-center.X);
			
			// ps holds doubled offsets, so these halves are exact.
			double newr = ps.X / 2;
			double newh = ps.Y / 2;
			double A = newh * Math.Cos(radian);
			double B = newr * Math.Sin(radian);
			double C = (newr*newh)/(Math.Sqrt(Math.Pow(A,2) + Math.Pow(B,2)));
			double modx = C * Math.Cos(radian);
			double mody = C * Math.Sin(radian);

			return new Point(center.X + (int)modx , center.Y + (int)mody);
		}

		public override Point ModifyPoint(int x, int y)
		{
			// Snapping starts once the centre and size are fixed, so the start and end points land
			// on the ellipse.
			if (counter >= 2)
				return CalcModifyPoint(Points[0], Points[1], new Point(x, y));
			else 
				return new Point(x, y);
		}

		public override void DrawInfo(DrawTarget target)
		{
			// While the size is chosen, draws horizontal and vertical guides from the centre with
			// their lengths written at their midpoints; the base then adds the angle text at stage
			// 3.
			if (counter == 1)
			{
				Point sourcePoint = Points[0];
				Point secondPoint = currentPoint;
				int Width = Math.Abs(secondPoint.X - sourcePoint.X);
				target.DrawLine(sourcePoint.X, sourcePoint.Y, sourcePoint.X + Width, sourcePoint.Y);
				target.DrawString(Width.ToString(), (2*sourcePoint.X + Width )/2, sourcePoint.Y);

				int Height = Math.Abs(secondPoint.Y - sourcePoint.Y);
				target.DrawLine(sourcePoint.X, sourcePoint.Y, sourcePoint.X, sourcePoint.Y + Height);
				target.DrawString(Height.ToString(), sourcePoint.X, (2*sourcePoint.Y + Height)/2);
			}
			base.DrawInfo(target);
		}

		public override void Draw(DrawTarget dt)
		{
			// A complete shape draws the arc with its angles truncated to int; with the rotate
			// centre disabled the centre is first moved about RotateCenter and RotateAngle is
			// added to the angle.
			if (HasCompleted())
			{
				if(RotateCenterEnabled)
				{
					Point sta = Points[0];
					dt.DrawEllipse(sta.X, sta.Y, ellipseWidth, ellipseHeight, angle, (int)beginAngle, (int)endAngle);
				}
				else
				{
					Point sta = Points[0];
					Point centerPoint = MathUtil.affine(sta, RotateCenter, RotateAngle);
					dt.DrawEllipse(centerPoint.X, centerPoint.Y, ellipseWidth, ellipseHeight, angle+RotateAngle, (int)beginAngle, (int)endAngle);
				}
			}
			else if(counter == 1)
			{
				Point sta = Points[0];
				Point wh = getWidthHeight(sta, currentPoint);

				dt.DrawEclipse(sta.X-wh.X/2, sta.Y-wh.Y/2, wh.X, wh.Y);
			}
			else if(counter == 2)
			{
				Point sta = Points[0];
				Point wh = getWidthHeight(sta, Points[1]);

				dt.DrawEclipse(sta.X-wh.X/2, sta.Y-wh.Y/2, wh.X, wh.Y);
				dt.DrawLine(sta.X, sta.Y, currentPoint.X, currentPoint.Y);
			}
			else if(counter == 3)
			{
				Point sta = Points[0];
				Point wh = getWidthHeight(sta, Points[1]);
			
				dt.DrawEclipse(sta.X-wh.X/2, sta.Y-wh.Y/2, wh.X, wh.Y);
				dt.DrawLine(sta.X, sta.Y, Points[2].X, Points[2].Y);
				dt.DrawLine(sta.X, sta.Y, currentPoint.X, currentPoint.Y);
			}

		}

        public override void SVGDraw(XmlWriter SVGWriter)
        {
            // Writes a g element holding a defs/shape block with the type, the points as "x,y "
            // pairs, the angles and the semi-axes, followed by a path of the arc samples.
            SVGWriter.WriteStartElement("g");
            SVGWriter.WriteStartElement("defs");
            SVGWriter.WriteStartElement("shape");
            SVGWriter.WriteStartElement("type");
            SVGWriter.WriteString("fourpointellipsearcdrawer");
            SVGWriter.WriteEndElement();
            SVGWriter.WriteStartElement("points");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (Point p in Points)
            {
                sb.Append(p.X).Append(',').Append(p.Y).Append(' ');
            }
            SVGWriter.WriteString(sb.ToString());
            SVGWriter.WriteEndElement();
            
            SVGWriter.WriteStartElement("rotateangle");
            SVGWriter.WriteString(angle.ToString());
            SVGWriter.WriteEndElement();

            SVGWriter.WriteStartElement("startangle");
            SVGWriter.WriteString(beginAngle.ToString());
            SVGWriter.WriteEndElement();

            SVGWriter.WriteStartElement("endangle");
            SVGWriter.WriteString(endAngle.ToString());
            SVGWriter.WriteEndElement();

            SVGWriter.WriteStartElement("ellipseH");
            SVGWriter.WriteString(ellipseHeight.ToString());
            SVGWriter.WriteEndElement();

            SVGWriter.WriteStartElement("ellipseW");
            SVGWriter.WriteString(ellipseWidth.ToString());
            SVGWriter.WriteEndElement();

            SVGWriter.WriteEndElement();

            SVGWriter.WriteEndElement();

            // Halving the doubled size passes the semi-axes to getArcPoints.
            Point wh = getWidthHeight(Points[0], Points[1]);
            Point[] tp = getArcPoints(wh.X / 2, wh.Y / 2);
            Point ptop = Points[0];
            
            SVGWriter.WriteStartElement("path"); 
            SVGWriter.WriteAttributeString("fill", "none");
            SVGWriter.WriteAttributeString("stroke", "black");
            SVGWriter.WriteAttributeString("stroke-width", "1");
          
            System.Text.StringBuilder st = new System.Text.StringBuilder();
            int inX = tp.Length;
            // tp[0] needs at least one sample to lie on the arc. Points after M in SVG path data
            // are drawn as implicit line-to segments.
            Point pe = tp[0];
            st.Append('M').Append(pe.X).Append(',').Append(pe.Y).Append(' ');
            // Writes from the second sample up to the last.
            for (int i = 1; i < inX; i++)
            {
                st.Append(tp[i].X).Append(',').Append(tp[i].Y).Append(' ');
            }
            // Drops the trailing space left by the last pair.
            SVGWriter.WriteAttributeString("d", st.ToString().Substring(0, st.Length - 1));

            SVGWriter.WriteEndElement();

            SVGWriter.WriteEndElement();
        }
        public override ShapeDrawer NewShapeDrawer()
		{
			return new FourPointEllipseArcDrawer();
		}
		/// <summary>
		/// Bounds the whole 360° ellipse, not just the arc, placed by the same rotation rules as
		/// Draw.
		/// </summary>
		public override Rectangle GetDrawArea()
		{
			Point[] dp;
			if (RotateCenterEnabled)
			{
				Point sta = Points[0];
				dp = MathUtil.CalcEllipse(sta.X, sta.Y, ellipseWidth, ellipseHeight, angle, 0, 360);
			}
			else
			{
				Point sta = Points[0];
				Point centerPoint = MathUtil.affine(sta, RotateCenter, RotateAngle);
				dp = MathUtil.CalcEllipse(centerPoint.X, centerPoint.Y, ellipseWidth, ellipseHeight, angle+RotateAngle, 0, 360);
			}
			return MathUtil.maxRectangle(dp);
		}
		public override bool IsIncluded(int X,int Y )
		{
			Rectangle rc = GetDrawArea();
			// Strict comparisons, so points on the rectangle's edge do not count as inside.
			return (X > rc.X && X < rc.Right && Y > rc.Y && Y < rc.Bottom);
		}
	}
}

/*
 * Builds an elliptical cone from three clicks: an ellipse centre, a point whose offsets from the
 * centre give the two half-axes, and an apex that must lie outside the ellipse. NextPoint accepts
 * or rejects each click and advances counter. CurrentPoint records the cursor so that Draw can
 * preview the unfinished shape. Draw and SVGDraw both get the two tangent contacts from the apex
 * through FindTangentPoint and join them to the apex with lines. They render the ellipse whole or,
 * with DrawBrokenLine, as a solid longer arc plus a dashed shorter arc. SetPos and Scale change
 * the three stored points in place.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.Text;

namespace Draw2
{
	/// <summary>
	/// Summary description for ConeDrawer.
	/// </summary>
	internal class ConeDrawer : ShapeDrawer , Drawable
	{
		/// <summary>
		/// Index 0 is the ellipse centre, 1 the point whose distances from the centre are the
		/// half-axes, and 2 the apex; every test and drawing reads them by these indices.
		/// </summary>
		Point[] points;
		/// <summary>
		/// Number of accepted points, 0 to 3. It selects which NextPoint rule applies and which
		/// preview Draw shows, and reaching 3 completes the shape.
		/// </summary>
		int counter;
		/// <summary>
		/// Last cursor position given to CurrentPoint, read only by the previews drawn before the
		/// shape is complete.
		/// </summary>
		Point currentPoint;
		/// <summary>
		/// When true, the ellipse is split at the tangent contacts into a solid arc and a dashed
		/// arc instead of being drawn whole. The flag is passed on to drawers made by
		/// NewShapeDrawer and written into the SVG metadata.
		/// </summary>
		bool DrawBrokenLine;
		double angle;

		/// <summary>
		/// Starts with counter at 0, so the first NextPoint call sets the centre.
		/// </summary>
		public ConeDrawer(bool drawBrokenLine)
		{
			counter =0;
			points = new Point[3];
			points[0] = new Point();
			points[1] = new Point();
			DrawBrokenLine = drawBrokenLine;
		}
		public ConeDrawer(Point FirstP , Point SecondP, Point ThirdP,
			bool drawBrokenLine)
		{
			// Starting the counter at 3 makes the shape complete at once; the given points skip
			// the zero-axis and outside-the-ellipse checks that NextPoint applies.
			counter =3;
			points = new Point[3];
			points[0] = FirstP;
			points[1] = SecondP;
			points[2] = ThirdP;
			DrawBrokenLine = drawBrokenLine;
		}
		/// <summary>
		/// Half-axis lengths packed in a Point as the absolute x and y distances: centre (50,50)
		/// and corner (60,45) give (10,5).
		/// </summary>
		private Point getWH(Point cen , Point sta)
		{
			int x = Math.Abs(cen.X-sta.X);
			int y = Math.Abs(cen.Y-sta.Y);
			return new Point(x ,y);
		}
		/// <summary>
		/// Angle in radians from the centre to a point, in the range -pi to pi, from Atan2 of the y
		/// difference and then the x difference.
		/// </summary>
		private double GetAngle(Point cen, Point sta)
		{
			return Math.Atan2(sta.Y-cen.Y , sta.X-cen.X);
		}
		
		/// <summary>
		/// True only when checkPoint lies strictly outside the ellipse; a boundary point sums to
		/// exactly 1 and counts as inside. With centre (0,0) and corner (4,3), the point (4,3) sums
		/// to 1 + 1 = 2 and is outside.
		/// </summary>
		private bool IsNotIncluded(Point center , Point start,
			Point checkPoint)
		{
			Point WH = getWH(center,start);
			Point tmpPoint = new Point(checkPoint.X - center.X ,
				checkPoint.Y - center.Y);
			// (x/a)^2 + (y/b)^2 over the half-axes, in floating point.
			double value = Math.Pow((double)tmpPoint.X/WH.X , 2) +
				Math.Pow((double)tmpPoint.Y/WH.Y , 2);
			if (value > 1)
				return true;
			else
				return false;
		}

		//finding tangent point (Two Dimensional)
		// (x/a)^2 + (y/b)^2 = 1
		private Queue FindTangentPoint(Point center ,
			Point start ,Point topPoint)
		{
			// Moves the apex into coordinates relative to the centre, so the ellipse equation
			// needs no offset.
			Point tmpP = new Point(topPoint.X - center.X , 
				topPoint.Y - center.Y);
			double tX = tmpP.X , tY = tmpP.Y;
			Point WH = getWH(center,start);
			double a = WH.X , b = WH.Y;

			// A tangent line through the apex is written x = p(y - tY) + tX. Substituting it into
			// the ellipse and requiring a double root reduces to A p^2 - 2H p + C = 0 with these
			// coefficients.
			double A , H , C;
			A = tY * tY - b*b;
			H = tY * tX;
			C = tX*tX - a*a;

			// H + or -  Sqrt (H**2 - AC) / A

			double value = H*H - A*C;
			// The discriminant equals a^2 b^2 ((tX/a)^2 + (tY/b)^2 - 1), so it is positive only
			// for an apex strictly outside the ellipse. For a=4, b=3 and apex (0,10) it is 144 ×
			// (100/9 - 1) = 1456. A is zero when tY equals plus or minus b; one tangent is then
			// horizontal and its p has no finite value.
			if (value <= 0 ||A == 0) 
			{
				// An empty queue means no pair of contacts. Every caller checks for a count of 2
				// and otherwise draws the ellipse alone.
				return new Queue();
			}

			Point[] dstPoints = new Point[2];


			double x1,y1;
			// First root for p. In the example A=91, H=0 and C=-16, so p is about 38.16 / 91 =
			// 0.419.
			double px = (H+Math.Sqrt(value))/A;

			// Double-root y of the tangency, b^2 p c / (b^2 p^2 + a^2) with c = p tY - tX; x then
			// follows from the line. In the example c is 4.19, y about 0.90 and x about -3.82, and
			// (3.82/4)^2 + (0.90/3)^2 comes to about 1.
			y1 = 
				b*b*px*(px*tY-tX)/ (b*b*px*px+a*a);
			x1 = (px*y1-(px*tY - tX));

			// Adds the centre back to return the contact to drawing coordinates.
			x1 += center.X;
			y1 += center.Y;

			double x2,y2;
			// The other root gives the second tangent. In the example p is about -0.419 and the
			// contact mirrors to x about +3.82, y about 0.90.
			double pm = (H-Math.Sqrt(value))/A;

			y2 = 
				(b*b*pm*(pm*tY-tX))/ (b*b*pm*pm+a*a);
			x2 = (pm*y2-(pm*tY - tX));


			x2 += center.X;
			y2 += center.Y;

			// The int casts truncate toward zero, so a contact can sit up to a pixel off the exact
			// ellipse.
			dstPoints[0] = new Point((int)(x1) , (int)(y1));
			dstPoints[1] = new Point((int)(x2), (int)(y2));

			return new Queue( dstPoints );
		}
		/// <summary>
		/// The ratios are taken in floating point; a corner sharing an axis with the center divides
		/// by zero.
		/// </summary>
		private bool IsInEllipse(Point test ,
			Point EllipseCenter , Point EllipsePoint)
		{
			return Math.Pow((double)(test.X-EllipseCenter.X)/(EllipsePoint.X - 
				EllipseCenter.X) , 2 ) + 
				Math.Pow(((double)(test.Y - EllipseCenter.Y)/
				(EllipsePoint.Y - EllipseCenter.Y)) , 2) <= 1 ;

		}

		/// <summary>
		/// True only when the point differs from the centre in both x and y. Both half-axes are
		/// then non-zero, so the later ratio tests have non-zero divisors.
		/// </summary>
		private bool IsEllipse(Point center , Point test)
		{
			return ((test.X - center.X) * (test.Y-center.Y)) != 0;
		}
		#region Drawable Method
		/// <summary>
		/// One click per state. The first click is the centre and is always taken. The second is
		/// kept only when IsEllipse holds, and the third only when it lies outside the ellipse. A
		/// rejected click leaves counter unchanged so the next click is tried again, and clicks
		/// after the third are ignored.
		/// </summary>
		public void NextPoint(int x,int y)
		{
			if (counter==0)
			{
				points[counter] = new Point(x,y);
				counter++;
			}
			else
			{
				if (counter==1)
				{
					if (IsEllipse(points[0],new Point(x,y)))
					{
						points[counter] = new Point(x,y);
						counter++;
					}
				}
				else
				{
					if (counter==2)
					{
						// IsInEllipse counts boundary points as inside, so the apex must lie
						// strictly outside.
						if (!IsInEllipse(new Point(x,y),
							points[0],points[1]))
						{
							points[counter] = new Point(x,y);
							counter++;
						}	
					}
				}
			}
		}
		/// <summary>
		/// Only stores the cursor; the preview changes the next time Draw runs.
		/// </summary>
		public void CurrentPoint(int x,int y)
		{
			currentPoint = new Point(x,y);
		}
		/// <summary>
		/// Returns the coordinates unchanged, with no snapping.
		/// </summary>
		public Point ModifyPoint(int x , int y)
		{
			return new Point(x , y);
		}
		public bool HasCompleted()
		{
			if (counter>=3)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Returns an empty drawer with the same DrawBrokenLine setting, ready for the next shape.
		/// </summary>
		public ShapeDrawer NewShapeDrawer()
		{
			return new ConeDrawer(DrawBrokenLine);
		}

		/// <summary>
		/// Bounding box of the ellipse's two opposite corners and the apex. With centre (50,50),
		/// corner (60,45) and apex (80,30) the corners are (40,45) and (60,55), which gives
		/// Rectangle(40,30,41,26). The +1 counts both edge pixels.
		/// </summary>
		public Rectangle GetDrawArea()
		{
			Point[] Fakepoints = new Point[3];
			Point WH = getWH(points[0] , points[1]);
			Fakepoints[0] = new Point(points[0].X - WH.X , points[0].Y -WH.Y);
			Fakepoints[1] = new Point(points[0].X + WH.X , points[0].Y + WH.Y);
			Fakepoints[2] = points[2];
			int minX , minY , maxX , maxY;
			// Starting extremes that the first point replaces whenever its coordinates lie within
			// plus or minus 10000.
			minX = minY = 10000;
			maxX = maxY = -10000;
			for (int i=0 ; i < Fakepoints.Length ; i++)
			{
				if (minX > Fakepoints[i].X)
					minX = Fakepoints[i].X;
				if (minY > Fakepoints[i].Y)
					minY = Fakepoints[i].Y;
				if (maxX < Fakepoints[i].X)
					maxX = Fakepoints[i].X;
				if (maxY < Fakepoints[i].Y)
					maxY = Fakepoints[i].Y;
			}

			return new Rectangle(minX , minY , maxX-minX+1 , maxY-minY+1);
		}
		/// <summary>
		/// The comparisons are strict, so a point exactly on the box edge is not included.
		/// </summary>
		public bool IsIncluded(int X , int Y)
		{
			Rectangle tmpR = GetDrawArea();
			if (X > tmpR.X &&  X < tmpR.Right &&
				Y > tmpR.Y && Y < tmpR.Bottom)
				return true;
			else return false;
		}
		/// <summary>
		/// Offset changes each array element in place because an array element is a variable;
		/// offsetting a copied Point would leave the shape where it was.
		/// </summary>
		public void SetPos(int dx , int dy)
		{
			for (int i=0 ; i<points.Length ; i++)
				points[i].Offset(dx,dy);
		}
		public void SetAngle(double angle)
		{
			this.angle = angle;
		}
		public void EnableRotateCenter(bool bEnable)
		{
		}
		public void SetRotateCenter(int cx, int cy)
		{

		}

		public int NumberOfTop()
		{
			return 0;
		}
		/// <summary>
		/// Returns the points in index order: centre, corner, apex.
		/// </summary>
		public Queue GetDrawPoint()
		{
			return new Queue(points);
		}
		public void DrawInfo(DrawTarget target)
		{
			
		}
		/// <summary>
		/// Multiplies every coordinate about the origin (0,0), not the centre, so the cone moves as
		/// well as resizes. The casts truncate: (15,7) at 1.5 becomes (22,10).
		/// </summary>
		public void Scale(double Value)
		{
			Point beforePoint = new Point(0,0);
			for (int i=0 ; i < points.Length ; i++)
			{
				beforePoint = points[i];
				points[i] = 
					new Point((int)(beforePoint.X*Value) , (int)(beforePoint.Y * Value));
			}
		}

		//set circle FirstPoint~Center , SecondPoint~StartPoint
		public void Draw(DrawTarget dt)
		{
			// The completed branch draws from the stored apex, and the unfinished branch uses the
			// cursor in the apex's place.
			if (HasCompleted())
			{
				Point WH = getWH(points[0] , points[1]);
				Queue PointQ = FindTangentPoint(points[0] ,
					points[1] , points[2]);
				if (PointQ.Count == 2)
				{
					Point[] dstPoints = new Point[2];
					Array.Copy(PointQ.ToArray() , 0 , dstPoints , 0 , 2);
					dt.DrawLine(points[2].X , points[2].Y , 
						dstPoints[0].X ,dstPoints[0].Y);
					dt.DrawLine(points[2].X , points[2].Y , 
						dstPoints[1].X ,dstPoints[1].Y);

					if (!DrawBrokenLine)
					{
						// The ellipse box runs from the centre minus the half-axes and is twice
						// the half-axes wide and high.
						dt.DrawEclipse(points[0].X - WH.X , points[0].Y -WH.Y , 
							2*WH.X , 2*WH.Y);
					}
					else
					{
						Rectangle tmpRectangle = new
							Rectangle(points[0].X - WH.X , 
							points[0].Y -WH.Y , 
							2*WH.X , 2*WH.Y);
						
						// Each contact angle is moved from (-pi, pi] into [0, 2pi) and converted
						// to degrees for the arc calls.
						double First = GetAngle(points[0], 
							dstPoints[0]);
						if (First < 0)
							First = 2*Math.PI +First;
						double Second =GetAngle(points[0] , 
							dstPoints[1]);   
						if (Second < 0)
							Second =2*Math.PI + Second;
						
						float ffirst , fsecond;
						ffirst = (float)(First*(180/Math.PI));
						fsecond = (float)(Second*(180/Math.PI));
						// The four cases split 360 degrees into the two arcs between the contacts,
						// dashing the shorter one and drawing the longer one solid. For ffirst 60
						// and fsecond 100 the gap of 40 is under 180. The solid arc then starts at
						// 100 and sweeps 320, and the dashed arc starts at 60 and sweeps 40.
						if (ffirst < fsecond)
						{
							if (fsecond-ffirst < 180)
							{
								dt.DrawArc(tmpRectangle ,  fsecond , 
									360-fsecond+ffirst);
								dt.DrawBrokenArc(tmpRectangle ,  ffirst , 
									fsecond-ffirst);
							}
							else
							{
								dt.DrawArc(tmpRectangle , ffirst , 
									fsecond-ffirst);
								dt.DrawBrokenArc(tmpRectangle ,  fsecond , 
									360-fsecond+ffirst);
							}

						}
						else
						{
							if (ffirst -fsecond < 180)
							{
								dt.DrawArc(tmpRectangle ,  ffirst , 
									360-ffirst+fsecond);
								dt.DrawBrokenArc(tmpRectangle ,  fsecond , 
									ffirst-fsecond);
							}
							else
							{
								dt.DrawArc(tmpRectangle , fsecond , 
									ffirst-fsecond);
								// The dashed arc runs on from ffirst through 0 to fsecond.
								dt.DrawBrokenArc(tmpRectangle ,  ffirst , 
									360-ffirst+fsecond);
							}
						}
					}
				}
				else
				{
					// No pair of contacts, so the ellipse is drawn without apex lines.
					dt.DrawEclipse(points[0].X - WH.X , points[0].Y -WH.Y , 
						2*WH.X , 2*WH.Y);
				}
			}
			else
			{
				// Only the centre is placed, so the ellipse takes its half-axes from the cursor's
				// offsets and follows it.
				if (counter==1)
				{
					Point WH = getWH(points[0] , currentPoint);
					dt.DrawEclipse(points[0].X - WH.X , points[0].Y -WH.Y , 
						2*WH.X , 2*WH.Y);
				
				}
				else
					if (counter==2)
					{
						// With two points placed, the cone preview appears only while the cursor
						// is strictly outside the ellipse; inside it nothing is drawn at all.
						if (IsNotIncluded(points[0] ,points[1] , 
							currentPoint))
						{
							Point WH = 
								getWH(points[0] , points[1]);
							Queue PointQ = 
								FindTangentPoint(points[0] ,points[1] , 
								currentPoint);
							if (PointQ.Count == 2)
							{
								Point[] dstPoints = new 
									Point[2];
								Array.Copy(PointQ.ToArray() , 
									0 , dstPoints , 0 , 2);
								// Same drawing as the completed branch with currentPoint as the
								// apex; a change to one branch has to be repeated in the other and
								// in SVGDraw.
								dt.DrawLine(currentPoint.X , 
									currentPoint.Y , 
									dstPoints[0].X ,
									dstPoints[0].Y);
								dt.DrawLine(currentPoint.X , 
									currentPoint.Y , 
									dstPoints[1].X ,
									dstPoints[1].Y);


								if (!DrawBrokenLine)
								{
									dt.DrawEclipse(
										points[0].X - WH.X , 
										points[0].Y - WH.Y , 
										2*WH.X , 
										2*WH.Y);
								}
								else
								{
									Rectangle tmpRectangle = new 
										Rectangle(
										points[0].X - WH.X , 
										points[0].Y -WH.Y , 
										2*WH.X , 2*WH.Y);
						
									double First = 
										GetAngle(points[0], dstPoints[0]);
									if (First < 0)
										First = 2*Math.PI +First;
									double Second =
										GetAngle(points[0] , dstPoints[1]);
									if (Second < 0)
										Second =2*Math.PI + Second;
						
									float ffirst , fsecond;
									ffirst = (float)(First*(180/Math.PI));
									fsecond = (float)(Second*(180/Math.PI));
									if (ffirst < fsecond)
									{
										if (fsecond-ffirst < 180)
										{
											dt.DrawArc(tmpRectangle , 
												fsecond , 360-fsecond+ffirst);
											dt.DrawBrokenArc(tmpRectangle , 
												ffirst , fsecond-ffirst);
										}
										else
										{
											dt.DrawArc(tmpRectangle , 
												ffirst , fsecond-ffirst);
											dt.DrawBrokenArc(tmpRectangle ,
												fsecond , 360-fsecond+ffirst);
										}

									}
									else
									{
										if (ffirst - fsecond < 180)
										{
											dt.DrawArc(tmpRectangle , 
												ffirst , 360-ffirst+fsecond);
											dt.DrawBrokenArc(tmpRectangle , 
												fsecond , ffirst-fsecond);
										}
										else
										{
											dt.DrawArc(tmpRectangle , 
												fsecond , ffirst-fsecond);
											dt.DrawBrokenArc(tmpRectangle , 
												ffirst , 360-ffirst+fsecond);
										}

									}
								}
							}
							else
							{
								dt.DrawEclipse(
									points[0].X - WH.X , 
									points[0].Y - WH.Y , 
									2*WH.X , 
									2*WH.Y);
							}
						}
					}
			}
		}
		/// <summary>
		/// Writes nothing until the shape is complete. A g group first holds a defs/shape block
		/// with the type name, the three points and the DrawBrokenLine flag, and then the visible
		/// lines and the ellipse or arc paths, matching Draw.
		/// </summary>
		public void SVGDraw(XmlWriter SVGWriter)
		{
			if (HasCompleted())
			{
				SVGWriter.WriteStartElement("g");
				SVGWriter.WriteStartElement("defs");
				SVGWriter.WriteStartElement("shape");
		
				SVGWriter.WriteStartElement("type");
				SVGWriter.WriteString("conedrawer");
				SVGWriter.WriteEndElement(); // type element

				SVGWriter.WriteStartElement("FirstPoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(((int)(points[0].X)).ToString());
				SVGWriter.WriteEndElement(); // x element
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(((int)(points[0].Y)).ToString());
				SVGWriter.WriteEndElement(); // y element
				SVGWriter.WriteEndElement(); // FirstPoint element

				SVGWriter.WriteStartElement("SecondPoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(((int)(points[1].X)).ToString());
				SVGWriter.WriteEndElement(); // x element
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(((int)(points[1].Y)).ToString());
				SVGWriter.WriteEndElement(); // y element
				SVGWriter.WriteEndElement(); // SecondPoint element
	
				SVGWriter.WriteStartElement("ThirdPoint");
				SVGWriter.WriteStartElement("x");
				SVGWriter.WriteString(((int)(points[2].X)).ToString());
				SVGWriter.WriteEndElement(); // x element
				SVGWriter.WriteStartElement("y");
				SVGWriter.WriteString(((int)(points[2].Y)).ToString());
				SVGWriter.WriteEndElement(); // y element
				SVGWriter.WriteEndElement(); // ThirdPoint element

				SVGWriter.WriteStartElement("DrawBrokenLine");
				SVGWriter.WriteString(DrawBrokenLine.ToString());
				SVGWriter.WriteEndElement(); // DrawBrokenline element
				SVGWriter.WriteEndElement(); // shape element
				SVGWriter.WriteEndElement(); // defs element

				Point WH = getWH(points[0] , points[1]);
				Queue PointQ = FindTangentPoint(points[0] , points[1] , 
					points[2]);

				// Without two contacts the group holds only the defs block.
				if (PointQ.Count == 2)
				{
					Point[] dstPoints = new Point[2];
					Array.Copy(PointQ.ToArray() , 0 , dstPoints , 0 , 2);

					// Two lines from the apex to the two contacts, matching Draw's two DrawLine
					// calls.
					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill" , "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width" , "1");
					SVGWriter.WriteAttributeString("x1" , 
						((int)(points[2].X)).ToString());
					SVGWriter.WriteAttributeString("y1" , 
						((int)(points[2].Y)).ToString());
					SVGWriter.WriteAttributeString("x2" , 
						((int)(dstPoints[0].X)).ToString());
					SVGWriter.WriteAttributeString("y2" , 
						((int)(dstPoints[0].Y)).ToString());
					SVGWriter.WriteEndElement(); // line

					SVGWriter.WriteStartElement("line");
					SVGWriter.WriteAttributeString("fill" , "none");
					SVGWriter.WriteAttributeString("stroke", "black");
					SVGWriter.WriteAttributeString("stroke-width" , "1");
					SVGWriter.WriteAttributeString("x1" , 
						((int)(points[2].X)).ToString());
					SVGWriter.WriteAttributeString("y1" , 
						((int)(points[2].Y)).ToString());
					SVGWriter.WriteAttributeString("x2" , 
						((int)(dstPoints[1].X)).ToString());
					SVGWriter.WriteAttributeString("y2" , 
						((int)(dstPoints[1].Y)).ToString());
					SVGWriter.WriteEndElement(); // line

					if (!DrawBrokenLine)
					{
						SVGWriter.WriteStartElement("ellipse");
						SVGWriter.WriteAttributeString("fill" , "none");
						SVGWriter.WriteAttributeString("stroke", "black");
						SVGWriter.WriteAttributeString("stroke-width" , "1");
						SVGWriter.WriteAttributeString("cx" , 
							((int)(points[0].X)).ToString());
						SVGWriter.WriteAttributeString("cy" , 
							((int)(points[0].Y)).ToString());
						// rx and ry are the half-axes, the same values that size Draw's ellipse
						// box.
						SVGWriter.WriteAttributeString("rx" , 
							((int)(WH.X)).ToString());
						SVGWriter.WriteAttributeString("ry" ,
							((int)(WH.Y)).ToString());
						SVGWriter.WriteEndElement(); // ellipse
					}
					else
					{
						double First = GetAngle(points[0], dstPoints[0]);
						if (First < 0)
							First = 2*Math.PI +First;
						double Second =GetAngle(points[0] , dstPoints[1]);
						if (Second < 0)
							Second =2*Math.PI + Second;
						
						float ffirst , fsecond;
						ffirst = (float)(First*(180/Math.PI));
						fsecond = (float)(Second*(180/Math.PI));
						
						// The same four angle cases as Draw choose the path order. The solid path
						// uses large-arc flag 1 and the dashed path large-arc flag 0 with a 4 4
						// dash. Each pair joins the same two contacts, so together the two paths
						// cover the whole ellipse.
						if (ffirst < fsecond)
						{
							if (fsecond-ffirst < 180)
							{
								StringBuilder tmp = 
									new StringBuilder();
								// The path reads M x y A rx ry ,rotation,large-arc,sweep x y, with
								// rotation always 0.
								tmp.Append('M');
								tmp.Append(((int)(dstPoints[1].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString()).Append(" ");
								tmp.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								tmp.Append("0").Append(",").Append("1").Append(",");
								tmp.Append("1").Append(" ");
								tmp.Append(((int)(dstPoints[0].X)).ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("d" ,
									tmp.ToString());
								SVGWriter.WriteEndElement(); // path

								StringBuilder tmp2 = 
									new StringBuilder();
								tmp2.Append('M');
								tmp2.Append(((int)(dstPoints[0].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString());
								tmp2.Append(" ");
								tmp2.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								// Large-arc 0, sweep 1 picks the shorter arc on to the second
								// contact, drawn dashed.
								tmp2.Append("0").Append(",").Append("0").Append(",");
								tmp2.Append("1").Append(" ");
								tmp2.Append(((int)(dstPoints[1].X)).ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("stroke-dasharray" , "4 4");
								SVGWriter.WriteAttributeString("d" ,
									tmp2.ToString());
								SVGWriter.WriteEndElement(); // path

							}
							else
							{
								StringBuilder tmp = 
									new StringBuilder();
								tmp.Append('M');
								tmp.Append(((int)(dstPoints[0].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString());
								tmp.Append(" ");
								tmp.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								tmp.Append("0").Append(",").Append("1").Append(",");
								tmp.Append("1").Append(" ");
								tmp.Append(((int)(dstPoints[1].X)).ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("d" ,
									tmp.ToString());
								SVGWriter.WriteEndElement(); // path

								StringBuilder tmp2 = 
									new StringBuilder();
								tmp2.Append('M');
								tmp2.Append(((int)(dstPoints[0].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString()).Append(" ");
								tmp2.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								// Large-arc 0 with sweep 0 from contact 0 to contact 1 gives the
								// shorter arc, opposite in direction to the solid path between the
								// same endpoints.
								tmp2.Append("0").Append(",").Append("0").Append(",");
								tmp2.Append("0").Append(" ");
								tmp2.Append(((int)(dstPoints[1].X)).ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("stroke-dasharray" , "4 4");
								SVGWriter.WriteAttributeString("d" ,
									tmp2.ToString());
								SVGWriter.WriteEndElement(); // path

							}


						}
						else
						{
							if (ffirst -fsecond < 180)
							{
								StringBuilder tmp = 
									new StringBuilder();
								tmp.Append('M');
								tmp.Append(((int)(dstPoints[0].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString()).Append(" ");
								tmp.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								tmp.Append("0").Append(",").Append("1").Append(",");
								tmp.Append("1").Append(" ");
								tmp.Append(((int)(dstPoints[1].X)).ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("d" ,
									tmp.ToString());
								SVGWriter.WriteEndElement(); // path

								StringBuilder tmp2 = 
									new StringBuilder();
								tmp2.Append('M');
								tmp2.Append(((int)(dstPoints[1].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString());
								tmp2.Append(" ");
								tmp2.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								tmp2.Append("0").Append(",").Append("0").Append(",");
								tmp2.Append("1").Append(" ");
								tmp2.Append(((int)(dstPoints[0].X)).ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("stroke-dasharray" , "4 4");
								SVGWriter.WriteAttributeString("d" ,
									tmp2.ToString());
								SVGWriter.WriteEndElement(); // path



							}
							else
							{
								StringBuilder tmp = 
									new StringBuilder();
								tmp.Append('M');
								tmp.Append(((int)(dstPoints[1].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString()).Append(" ");
								tmp.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								tmp.Append("0").Append(",").Append("1").Append(",");
								tmp.Append("1").Append(" ");
								tmp.Append(((int)(dstPoints[0].X)).ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("d" ,
									tmp.ToString());
								SVGWriter.WriteEndElement(); // path

								StringBuilder tmp2 = 
									new StringBuilder();
								tmp2.Append('M');
								tmp2.Append(((int)(dstPoints[0].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[0].Y)).ToString()).Append(" ");
								tmp2.Append("A").Append(((int)(WH.X)).ToString()).Append(" ").Append(((int)(WH.Y)).ToString()).Append(" ").Append(",");
								tmp2.Append("0").Append(",").Append("0").Append(",");
								tmp2.Append("1").Append(" ");
								tmp2.Append(((int)(dstPoints[1].X)).
									ToString()).Append(" ").Append(((int)(dstPoints[1].Y)).ToString());
								SVGWriter.WriteStartElement("path");
								SVGWriter.WriteAttributeString("fill" , "none");
								SVGWriter.WriteAttributeString("stroke", "black");
								SVGWriter.WriteAttributeString("stroke-width" , "1");
								SVGWriter.WriteAttributeString("stroke-dasharray" , "4 4");
								SVGWriter.WriteAttributeString("d" ,
									tmp2.ToString());
								SVGWriter.WriteEndElement(); // path

							}
						}
					}
				}
				// Closes the group opened at the start. Both are written only for completed
				// shapes, so they always pair.
				SVGWriter.WriteEndElement(); // g element
			}  // has completed
		}
		#endregion

	}
}

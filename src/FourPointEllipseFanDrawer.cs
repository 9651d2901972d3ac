/*
 * Draws a fan cut from an ellipse. It uses Points, currentPoint, beginAngle and endAngle from
 * FourPointCircularDrawer, together with the centre-based fields of CircularDrawer. Points[0]
 * serves as the centre and Points[1] sets the ellipse frame; from the third click on, ModifyPoint
 * snaps the cursor onto the ellipse edge through CalcModifyPoint. Before completion, counter picks
 * the preview: first the ellipse, then spokes to the chosen points and the cursor. Once complete,
 * the fan is drawn from ellipseWidth, ellipseHeight and the angles, and is turned about
 * RotateCenter when a group owns the rotation. GetDrawArea bounds the whole ellipse, and
 * IsIncluded tests against that box.
 */
using System;
using System.Xml;
using System.Drawing;

namespace Draw2
{
	internal class FourPointEllipseFanDrawer :FourPointCircularDrawer
	{
		public FourPointEllipseFanDrawer()
		{
		}

		public FourPointEllipseFanDrawer( Point[] TopPoints , double angles , double beginAngle , double endAngle , int EllipseH , int EllipseW ) : base( TopPoints , angles , beginAngle , endAngle )
		{
			ellipseWidth = EllipseW;
			ellipseHeight = EllipseH;
		}

		/// <summary>
		/// Returns the point where the ray from center toward currentP crosses the ellipse edge,
		/// using the polar radius r = w·h / sqrt((h cos θ)² + (w sin θ)²). With semi-axes 50 and
		/// 30, a cursor straight to the right gives r = 1500/30 = 50, and one straight down gives r
		/// = 1500/50 = 30.
		/// </summary>
		public Point CalcModifyPoint( Point center , Point start , Point currentP)
		{
			// 楕円の枠
			Point frame = getWidthHeight( start , center );

			// 扇の始まり，終わりの角度
			double currentAngle = Math.Atan2( currentP.Y - center.Y , currentP.X - center.X );

			// 楕円の横，縦の半径
			double width = frame.X / 2;
			// frame.X and frame.Y are ints, so halving truncates before the value becomes a
			// double; a frame 7 wide gives a semi-axis of 3.
			double height = frame.Y / 2;
		
			/***** (x , y) とすると x = width * cos θ , y = height * sin θ *****/
			double border_y = height * Math.Cos( currentAngle );
			double border_x = width * Math.Sin( currentAngle );

			// 原点を中心に時計回りに θ 回転した時，y の値を 境界之線の y と等しくする回転角を a とする．
			double a = width * height / Math.Sqrt( Math.Pow( border_y , 2.0 ) + Math.Pow( border_x , 2.0 ) );
			
			double mod_x = a * Math.Cos(currentAngle);
			double mod_y = a * Math.Sin(currentAngle);

			// The offsets are truncated toward zero before being added to the centre.
			return new Point( center.X + (int)mod_x , center.Y + (int)mod_y );
		}

		public override Point ModifyPoint( int x , int y )
		{
			// The first two clicks set the centre and frame freely; only later points are pulled
			// onto the edge.
			if( counter >= 2 )
			{
				return CalcModifyPoint( Points[0] , Points[1] , new Point( x , y ) );
			}

			return new Point( x , y );
		}

		public override void DrawInfo( DrawTarget target )
		{
			// While the frame is being chosen, the horizontal and vertical distances from the
			// centre to the cursor are drawn as two legs from the centre and labelled at their
			// midpoints.
			if( counter == 1 )
			{
				Point center = Points[0];
				Point start = currentPoint;

				int c_to_s_x = Math.Abs(start.X - center.X);
				target.DrawLine( center.X , center.Y , center.X + c_to_s_x  , center.Y );
				target.DrawString( c_to_s_x.ToString() , ( 2 * center.X + c_to_s_x ) / 2  , center.Y );

				int c_to_s_y = Math.Abs(start.Y - center.Y);
				target.DrawLine( center.X , center.Y , center.X , center.Y + c_to_s_y  );
				target.DrawString( c_to_s_y.ToString() , center.X  , ( 2 * center.Y + c_to_s_y ) / 2 );
			}

			// base.DrawInfo runs at every stage, after the legs.
			base.DrawInfo(target);
		}

		public override void Draw( DrawTarget dt )
		{
			if( HasCompleted() )
			{
				// ここは 扇
				// SetRotateCenter で中心がずれた時に，
				// Drawer は位置を更新しますが，扇描画の位置が更新できていないので．
				// こっちで 描画する時に 扇の中心の更新作業を行っています．
				Point center;
				if( RotateCenterEnabled )
				{
					// 回転中心が図形に追従する場合
					center = Points[0];
					
					
					// Fan size comes from the stored ellipseWidth and ellipseHeight, and
					// beginAngle and endAngle are truncated to whole numbers.
					dt.DrawFan( center.X , center.Y , this.ellipseWidth , this.ellipseHeight , angle , (int)beginAngle, (int)endAngle );
				}
				else
				{
					// 回転中心が図形に追従しない場合（回転中心が Point[0] にあっても追従しない）
					Point org = Points[0];

					center = MathUtil.affine( org , RotateCenter , RotateAngle );

					// The shared turn both moves the centre about RotateCenter and adds to the
					// fan's own angle, so the fan orbits and spins together.
					dt.DrawFan( center.X , center.Y , this.ellipseWidth , this.ellipseHeight , angle + RotateAngle , (int)beginAngle, (int)endAngle );
				}

			}
			else if( counter == 1 )
			{
				// ここは 楕円
				Point org = Points[0];

				Point length = getWidthHeight( org , currentPoint );
				dt.DrawEclipse( org.X - length.X / 2, org.Y - length.Y / 2, length.X , length.Y );
		
			}
			else if( counter == 2 )
			{
				// ここは 楕円
				Point org = Points[0];

				// The ellipse keeps the fixed frame point Points[1], with a spoke from the centre
				// to the cursor.
				Point length = getWidthHeight( org , Points[1] );

				
				dt.DrawEclipse( org.X - length.X / 2, org.Y - length.Y / 2, length.X , length.Y );					
				
				dt.DrawLine( org.X , org.Y  , currentPoint.X , currentPoint.Y );
			}
			else if( counter == 3 )
			{
				// ここは 楕円
				Point org = Points[0];

				Point length = getWidthHeight( org , Points[1] );

				dt.DrawEclipse( org.X - length.X / 2, org.Y - length.Y / 2, length.X , length.Y );					

				dt.DrawLine( org.X , org.Y  , Points[2].X , Points[2].Y );
				dt.DrawLine( org.X , org.Y  , currentPoint.X , currentPoint.Y );
			}
		}

		public override void SVGDraw( XmlWriter SVGWriter )
		{
			SVGWriter.WriteStartElement( "g" );
				SVGWriter.WriteStartElement( "defs" );
					SVGWriter.WriteStartElement( "shape" );
						// タイプ
						SVGWriter.WriteStartElement( "type" );
							SVGWriter.WriteString( "fourpointellipsefandrawer" );
						SVGWriter.WriteEndElement();

						// 座標
						SVGWriter.WriteStartElement( "points" );
							System.Text.StringBuilder SB = new System.Text.StringBuilder();
							
							// Raw, unrotated points are written as "x,y" pairs, each followed by a
							// space.
							foreach( Point p in Points )
							{
								SB.Append(p.X).Append(',').Append(p.Y).Append(' ');
							}

							SVGWriter.WriteString( SB.ToString() );
						SVGWriter.WriteEndElement();

						// 回転角度
						SVGWriter.WriteStartElement( "rotateangle" );
							SVGWriter.WriteString( angle.ToString() );
						SVGWriter.WriteEndElement();
						
						// 扇度数
						SVGWriter.WriteStartElement( "startangle" );
							SVGWriter.WriteString( beginAngle.ToString() );
						SVGWriter.WriteEndElement();
						
						SVGWriter.WriteStartElement( "endangle" );
							SVGWriter.WriteString( endAngle.ToString() );
						SVGWriter.WriteEndElement();

						// 楕円の縦，横
						SVGWriter.WriteStartElement( "ellipseH" );
							SVGWriter.WriteString( ellipseHeight.ToString() );
						SVGWriter.WriteEndElement();
						
						SVGWriter.WriteStartElement( "ellipseW" );
							SVGWriter.WriteString( ellipseWidth.ToString() );
						SVGWriter.WriteEndElement();

					SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();

                
                //外形を表現
                Point length = getWidthHeight( Points[0] , Points[1] );
                Point[] arcPoints = this.getArcPoints(length.X / 2 , length.Y / 2);
                Point center = Points[0];
                
                SVGWriter.WriteStartElement("polygon");
                    SVGWriter.WriteAttributeString( "fill" , "none" );
				    SVGWriter.WriteAttributeString( "stroke" , "black" );
				    SVGWriter.WriteAttributeString( "stroke-width" , "1" );
                

                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach(Point p in arcPoints){
                        sb.Append(p.X).Append(',').Append(p.Y).Append(' ');
                    }
                    // The centre closes the polygon, so the outline runs along the arc and then
                    // back to the centre. Substring drops the trailing comma, so arc points
                    // (1,2),(3,4) and centre (0,0) give "1,2 3,4 0,0".
                    sb.Append(center.X).Append(',').Append(center.Y).Append(',');
                    SVGWriter.WriteAttributeString( "points" , sb.ToString().Substring(0 , sb.Length-1));

                SVGWriter.WriteEndElement();


				
			SVGWriter.WriteEndElement();
		}

		public override ShapeDrawer NewShapeDrawer()
		{
            return new FourPointEllipseFanDrawer();
		}

		public override Rectangle GetDrawArea()
		{
			Point[] arr;

			if( RotateCenterEnabled )
			{
				// 回転中心が図形に追従する場合
				Point center = Points[0];
				// Sampling 0 to 360 covers the whole ellipse, so the box can be larger than the
				// fan itself.
				arr = MathUtil.CalcEllipse( center.X , center.Y , ellipseWidth , ellipseHeight , angle , 0 , 360 );
			}
			else
			{
				// 回転中心が図形に追従しない場合（回転中心が Point[0] にあっても追従しない）
				Point center = Points[0];
				Point org = MathUtil.affine( center , RotateCenter , RotateAngle ); 
				arr = MathUtil.CalcEllipse( org.X , org.Y , ellipseWidth , ellipseHeight , angle + RotateAngle , 0 , 360 );		
			}

			return MathUtil.maxRectangle( arr );
		}

		public override bool IsIncluded( int X , int Y )
		{
			Rectangle rect = GetDrawArea();
			// Strict comparisons leave points on the box edge outside.
			return X > rect.X && X < rect.Right && 
					Y > rect.Y && Y < rect.Bottom ;	
		}
	}
}

/*
 * Draws a circle from a centre and a point on its edge, both held in the CircularDrawer fields,
 * and recomputes the radius from these two points each time it is needed. While the shape is
 * unfinished it is drawn at its centre and follows the cursor. Once finished, Draw either uses the
 * centre directly or turns it about the shared rotation centre, then records where it drew in
 * drawPoint. GetDrawArea, IsIncluded and EnableRotateCenter all read drawPoint, so they reflect
 * the most recent completed Draw call.
 */
using System;
using System.Xml;
using System.Drawing;

namespace Draw2
{
	/// <summary>
	/// 円
	/// </summary>
	internal class CircleDrawer :CircularDrawer
	{
		/// <summary>
		/// Centre as last drawn on screen; it stays at (0,0) until a completed Draw runs.
		/// </summary>
		private Point drawPoint;

		public CircleDrawer()
		{
		}

		public CircleDrawer( Point centerP , Point startP )
		{
			center = centerP;
			start = startP;
			// Setting counter to 2 makes HasCompleted true at once, so a circle built from two
			// known points skips the click stages.
			counter = 2;
		}

		public int getRadius( Point sta , Point cent )
		{
			// Rounded Euclidean distance between the two points, so argument order does not
			// matter; offsets of 3 and 4 give 5.
			int width = Math.Abs( sta.X - cent.X );
			int height = Math.Abs( sta.Y - cent.Y );
			
			double rad = Math.Sqrt( Math.Pow( width , 2 ) + Math.Pow( height , 2 ) );

			int arcRad = (int)Math.Round( rad );
			
			return arcRad;
		}

		/// <summary>
		/// Centre and start are moved together to where the circle was last drawn, which keeps the
		/// radius, and angle is reset, so the circle stays in place on screen.
		/// </summary>
		public override void EnableRotateCenter( bool bEnable )
		{
			// 回転中心を変更後，透過が効くように補正
			// 回転中心の変更が起こると，図形がもとの座標から距離があっても正しく回転する．
			// 画面が乱れないように描く座標は補正を掛ける．
			int diff_x = drawPoint.X - center.X;
			int diff_y = drawPoint.Y - center.Y;

			center.Offset( diff_x , diff_y );
			start.Offset( diff_x , diff_y );

			angle = 0.0;
			// The shared turn is in the offset already, so the base class has none left to bake.
			RotateAngle = 0.0;
			// 中心点の移動を追跡する．
			base.EnableRotateCenter( bEnable );
		}

		public override void Draw( DrawTarget dt )
		{
			if( HasCompleted() )
			{
				int arcRad = getRadius( start , center );

				int width = arcRad;
				int height = arcRad;
				int r = arcRad;

				int x , y;

				// In own-rotation mode the circle's angle plays no part, because a circle turned
				// about its own centre covers the same pixels.
				if( RotateCenterEnabled )
				{
					x = center.X;
					y = center.Y;
				}
				else
				{
					int org_x = center.X - RotateCenter.X;
					int org_y = center.Y - RotateCenter.Y;
					// Standard 2D rotation of the centre about RotateCenter with truncating casts;
					// centre (10,0), pivot (0,0) and RotateAngle π/2 give (0,10).
					x = (int)(org_x*Math.Cos(this.RotateAngle) - org_y*Math.Sin(this.RotateAngle) );
					y = (int)(org_x*Math.Sin(this.RotateAngle) + org_y*Math.Cos(this.RotateAngle) );

					x += this.RotateCenter.X;
					y += this.RotateCenter.Y;
				}

				// 座標を取りやすくするため，フィールド化
				dt.DrawEclipse( x - width , y- height , 2 * r , 2 * r);
				drawPoint = new Point( x , y );
			}
			else
			{
				// Before completion the preview uses start, which CurrentPoint keeps moving with
				// the cursor.
				int arcRad = getRadius( start , center );

				int x , y;
				x = center.X;
				y = center.Y;

				int width = arcRad;
				int height = arcRad;
				
				int r = arcRad;

				dt.DrawEclipse( x - width , y- height , 2 * r , 2 * r);
			}
		}

		public override void DrawInfo( DrawTarget dt )
		{
			// Only while the radius is being chosen: the line from the edge point to the centre is
			// labelled at its midpoint with its length, rounded to MathUtil.DigitAllowed() places.
			if( counter == 1 )
			{
				Point sta = start;
				Point cen = center;
				
				double rad = Math.Sqrt( Math.Pow( sta.X - cen.X , 2 ) + Math.Pow( sta.Y - cen.Y , 2 ) );

				rad = Math.Round( rad , MathUtil.DigitAllowed() );
				
				dt.DrawLine( sta.X , sta.Y , cen.X , cen.Y );
				dt.DrawString( rad.ToString() , (sta.X + cen.X ) / 2 , (sta.Y + cen.Y)/2 );
			}
		}

		public override void SVGDraw( XmlWriter SVGWriter )
		{
			SVGWriter.WriteStartElement( "g" );
				SVGWriter.WriteStartElement( "defs" );
					SVGWriter.WriteStartElement( "shape" );
						// タイプ
						SVGWriter.WriteStartElement( "type" );
							SVGWriter.WriteString( "circledrawer" );
						SVGWriter.WriteEndElement();

						// 中心座標
						SVGWriter.WriteStartElement( "centerpoint" );
							SVGWriter.WriteStartElement( "x" );
								SVGWriter.WriteString( center.X.ToString() );
							SVGWriter.WriteEndElement();

							SVGWriter.WriteStartElement( "y" );
								SVGWriter.WriteString( center.Y.ToString() );
							SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();

						// 始点
						SVGWriter.WriteStartElement( "startpoint" );
							SVGWriter.WriteStartElement( "x" );
								SVGWriter.WriteString( start.X.ToString() );
							SVGWriter.WriteEndElement();
							
							SVGWriter.WriteStartElement( "y" );
								SVGWriter.WriteString( start.Y.ToString() );
							SVGWriter.WriteEndElement();
						SVGWriter.WriteEndElement();
					SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();

				// The visible circle is written from the stored centre, not from drawPoint, so a
				// shared rotation does not appear in the export.
				SVGWriter.WriteStartElement( "circle" );
					SVGWriter.WriteAttributeString( "fill" , "none" );
					SVGWriter.WriteAttributeString( "stroke" , "black" );
					SVGWriter.WriteAttributeString( "stroke-width" , "1" );
				
					int x = center.X;
					int y = center.Y;
					int r = getRadius( center , start );

					SVGWriter.WriteAttributeString( "cx" , System.Convert.ToString(x) );
					SVGWriter.WriteAttributeString( "cy" , System.Convert.ToString(y) );
					SVGWriter.WriteAttributeString( "r" , System.Convert.ToString(r) );
				SVGWriter.WriteEndElement();
			SVGWriter.WriteEndElement();
		}

		public override ShapeDrawer NewShapeDrawer()
		{
			return new CircleDrawer();
		}

		public override Rectangle GetDrawArea()
		{
			int rad = getRadius( start , center );
			// Bounding square around drawPoint, so it matches the screen only after Draw has run.
			return new Rectangle( drawPoint.X - rad , drawPoint.Y - rad , rad * 2 , rad * 2 );
		}

		public override bool IsIncluded( int X , int Y)
		{
			// The test uses the bounding square with strict bounds, so corners outside the circle
			// count as hits and points on the box edge do not.
			Rectangle rect = GetDrawArea();
			return X > rect.X && X < rect.Right && 
				Y > rect.Y && Y < rect.Bottom ;
		}
	}
}

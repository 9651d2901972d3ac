/*
 * Holds the state shared by centre-based shapes: a centre, a start point, a click counter and two
 * rotation modes. NextPoint and CurrentPoint fill in the centre and start point over the first two
 * clicks, after which HasCompleted is true. In own mode the shape turns by angle about its centre.
 * When a group turns own mode off, SetAngle writes RotateAngle instead and GetTransformedPoint
 * turns the points about RotateCenter; turning own mode back on folds that turn into the points
 * and angle. Drawing, SVG output and hit testing are left to subclasses.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// 円弧
	/// </summary>
	internal class CircularDrawer :ShapeDrawer , Drawable
	{
		// 中心座標
		protected Point center;
		protected Point start;
		
		protected int ellipseWidth;
		protected int ellipseHeight;

		/// <summary>
		/// Number of NextPoint calls so far: 0 means nothing is placed, 1 means the centre is
		/// placed, and 2 or more means the shape is finished.
		/// </summary>
		protected int counter;

        // 回転角
		protected double angle;
		
		// 回転中心
		protected Point RotateCenter;
		protected double RotateAngle;

		// 回転機能を有効にする
		protected bool RotateCenterEnabled = true;

		public CircularDrawer()
		{
		}

		protected Point[] GetTransformedPoint()
		{
			// Element 0 is the turned start point and element 1 is the centre.
			Point[] a = new Point[2];

			if( RotateCenterEnabled )
			{
				// 図形についていく回転の場合
				int x = this.start.X - this.center.X;
				int y = this.start.Y - this.center.Y;
				// Turns start about centre by angle with truncation; start (10,0) about centre
				// (0,0) at angle π/2 becomes (0,10).
				int x1 = (int)( x*Math.Cos(this.angle) - y*Math.Sin(this.angle) );
				int y1 = (int)( x*Math.Sin(this.angle) + y*Math.Cos(this.angle) );

				x1 += this.center.X;
				y1 += this.center.Y;

				a[0] = new Point( x1 , y1 );
				a[1] = new Point( this.center.X , this.center.Y );
			}
			else
			{
				// 図形についてかない回転の場合: the own turn about the centre, then the shared turn
				Point[] poi = { MathUtil.affine( start , center , angle ) , center };

				for(int i=0 ; i<poi.Length ; i++ )
				{
					int x = poi[i].X - this.RotateCenter.X;
					int y = poi[i].Y - this.RotateCenter.Y;
					int x1 = (int)( x*Math.Cos(this.RotateAngle) - y*Math.Sin(this.RotateAngle) );
					int y1 = (int)( x*Math.Sin(this.RotateAngle) + y*Math.Cos(this.RotateAngle) );

					x1 += this.RotateCenter.X;
					y1 += this.RotateCenter.Y;

					a[i] = new Point( x1 , y1 );
				}					
			}
			
			return a;
		}

		public void NextPoint( int x , int y)
		{
			if( counter == 0 )
			{
				// The first click puts start on the centre, giving a zero radius until the cursor
				// moves.
				center = new Point( x ,y );
				start = new Point( x , y);
			}
			else if( counter == 1 )
			{
				start = new Point( x , y );
				
				// Width and height are measured at the second click only; later clicks just raise
				// counter.
				ellipseWidth = Math.Abs( center.X - start.X );
				ellipseHeight = Math.Abs( center.Y - start.Y ); 
			}
			
			counter++;
		}

		public void CurrentPoint( int x , int y )
		{
			// counter == 1 は増分を決めるため
			if( counter >= 1 )
			{
				start = new Point( x , y );
			}
		}

		public bool HasCompleted()
		{
			if( counter >= 2 )
			{
				return true;
			}

			return false;
		}

		public virtual Point ModifyPoint( int x , int y )
		{
			return new Point( x , y );
		}
		
		public virtual ShapeDrawer NewShapeDrawer()
		{
			return new CircularDrawer();
		}
		
		public void SetAngle( double angle )
		{
			if( RotateCenterEnabled )
			{
				// The value replaces the earlier angle rather than adding to it.
				this.angle = angle;
			}
			else
			{
				RotateAngle = angle;
			}
		}

		/// <summary>
		/// Switching back to following the shape bakes the shared rotation in: the centre moves to
		/// its rotated place, the start point with it, and RotateAngle is added to angle, so the
		/// shape stays where it was drawn.
		/// </summary>
		public virtual void EnableRotateCenter( bool bEnable )
		{
			if( bEnable )
			{
				Point moved = MathUtil.affine( center , RotateCenter , RotateAngle );
				start.Offset( moved.X - center.X , moved.Y - center.Y );
				center = moved;
				
				angle += RotateAngle;
				RotateAngle = 0;
			}
			
			RotateCenterEnabled = bEnable;
		}

		public void SetRotateCenter( int cx , int cy )
		{
			RotateCenter = new Point( cx , cy );
		}


		public virtual void DrawInfo( DrawTarget dt )
		{
		}

		public void Scale( double Value )
		{
			// Scales about the origin (0,0), not about the centre, with truncation; with Value 0.5
			// a centre of (5,7) becomes (2,3).
			start = new Point( (int)(start.X * Value ) , (int)(start.Y * Value));
			center = new Point( (int)(center.X * Value ) , (int)(center.Y * Value));

			ellipseWidth = (int)(ellipseWidth * Value);
			ellipseHeight = (int)(ellipseHeight * Value);
		}
		
		public virtual Rectangle GetDrawArea()
		{
			// Fixed 100 by 100 box at the origin unless a subclass overrides it.
			return new Rectangle( 0 , 0 , 100 , 100 );
		}

		public void SetPos( int dx , int dy )
		{
			// RotateCenter stays put; ShapeGroup.SetPos sets it again after moving its members.
			center.Offset( dx , dy );
			start.Offset( dx , dy );
		}

		public virtual bool IsIncluded( int X , int Y)
		{
			return false;
		}

		public int NumberOfTop()
		{
			return 1;
		}

		public Queue GetDrawPoint()
		{
			return new Queue();
		}


		public virtual void Draw( DrawTarget dt )
		{
			
		}

		public virtual void SVGDraw( XmlWriter SVGWriter )
		{
		}
	}
}

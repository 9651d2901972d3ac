/*
 * Draws an open polyline from clicked points kept in a queue. The line is finished by clicking the
 * same point twice, which leaves that point duplicated at the end of the queue. latestPoint and
 * secondLatestPoint track the last two clicks for HasCompleted, and currentPoint is the cursor end
 * of the segment under construction. GetDrawPoint drops the duplicate and turns the rest by angle
 * about either their average or the shared RotateCenter. Draw, GetDrawArea, SVG output and
 * EnableRotateCenter work from that turned list, while DrawInfo and the unfinished preview use the
 * raw points.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// LineGraphDrawer の概要の説明です。
	/// </summary>
	internal class LineGraphDrawer :ShapeDrawer ,Drawable
	{
		// 座標の列
		private Queue points;

		// クリックして確定した最後点
		private Point latestPoint;
		// クリックして確定した最後点の，一つ前の点
		private Point secondLatestPoint;

		private double angle;
		private Point RotateCenter;
		private bool RotateCenterEnabled = true;

		// 現在描いていて未確定の線の終点
		private Point currentPoint;


		public LineGraphDrawer()
		{
			points = new Queue();

			// 適当な値
			latestPoint = new Point(-1, -1);
			// Two different starting values keep HasCompleted false until two equal clicks arrive.
			secondLatestPoint = new Point(-2 , -2);
		}

		public LineGraphDrawer( double angles , Queue LGPoint )
		{
			angle = angles;
			points = LGPoint;

			// 適当な値
			latestPoint = new Point( 1 , 1 );
			// Equal values make a graph built from a stored queue count as finished at once; the
			// queue is expected to end with the duplicate point.
			secondLatestPoint = latestPoint;
		}

		/// <summary>
		/// Returns the angle at AnglePoint between the rays to first and second, in degrees from 0
		/// to 180. With AnglePoint (0,0), first (1,0) lies at 0° and second (0,-1) at 270°; the
		/// difference of 270 exceeds 180 and becomes 90.
		/// </summary>
		private double CalcAngle( Point first , Point second , Point AnglePoint )
		{
			double ang1;
			double ang2;
			double ang3;
            
			ang1 = Math.Atan2(first.Y - AnglePoint.Y , first.X - AnglePoint.X );
			ang1 *= 180.0 / Math.PI;
			if( ang1 < 0 )
			{
				ang1 = 360.0 + ang1;
			}

			ang2 = Math.Atan2( second.Y -AnglePoint.Y , second.X - AnglePoint.X );
			ang2 *= 180.0 / Math.PI ;
			if( ang2 < 0 )
			{
				ang2 = 360.0 + ang2;
			}

			ang3 = ang2 - ang1;

			ang3 = Math.Abs( ang3 );

			if( ang3 > 180.0 )
			{
				ang3 = 360 - ang3;
			}

			return Math.Abs( ang3 );
		}

		public void NextPoint(int x , int y)
		{
			// 点を増やす
			secondLatestPoint = latestPoint;

			latestPoint = new Point( x , y );
			// The point is stored even when it repeats the previous click, which is how the
			// closing duplicate gets into the queue.
			points.Enqueue( new Point(x , y ) );
		}
		
		public void CurrentPoint( int x , int y )
		{
			// 現在のポイントを把握
			currentPoint = new Point( x , y );
		}

		

		public Point ModifyPoint( int x , int y )
		{
			return new Point( x , y );
		}

		public bool HasCompleted()
		{
			// 一つ前の点とが同じ
			// ということは，クリックで確定後にクリックしていない状態
			if( latestPoint.Equals( secondLatestPoint ) )
			{
				return true;
			}
		
			return false;
		}

		public ShapeDrawer NewShapeDrawer()
		{
			return new LineGraphDrawer();
		}

		public Rectangle GetDrawArea()
		{
			Queue arr = this.GetDrawPoint( );
			Point[] _p = new Point[arr.Count];
			Array.Copy( arr.ToArray() , 0 , _p , 0 , arr.Count );

			// Sentinels of ±10000 only hold for points within that range. Width and height add 1
			// so both extreme points lie inside; X from 2 to 5 gives width 4.
			int left = 10000;
			int up = 10000;
			int right = -10000;
			int bottom = -10000;

			for(int i=0 ; i<_p.Length ; i++ )
			{
				if( left > _p[i].X )
				{
					left = _p[i].X;
				}
				if( up > _p[i].Y )
				{
					up = _p[i].Y;
				}
				if( right < _p[i].X )
				{
					right = _p[i].X;
				}
				if( bottom < _p[i].Y )
				{
					bottom = _p[i].Y;
				}
			}
			return new Rectangle( left , up , right-left+1 , bottom-up+1 );
		}

		public bool IsIncluded(int X , int Y)
		{
			Rectangle rect = this.GetDrawArea();
			return X > rect.X && X < rect.Right && 
					Y > rect.Y && Y < rect.Bottom ;	
		}

		public void SetPos( int dx , int dy )
		{
			Point[] p = new Point[points.Count];
			Array.Copy( points.ToArray() , p , points.Count );
			
			for(int i=0 ; i<points.Count ; i++ )
			{
				// Array elements of a struct type are variables, so Offset changes them in place
				// before the queue is rebuilt.
				p[i].Offset( dx , dy );
			}

			points = new Queue( p );
		}

		public void SetAngle( double angle )
		{
			this.angle = angle;
		}

		// PolygonDrawer と同じく，描いた座標を点列に焼き込み角度を戻す
		public void EnableRotateCenter( bool bEnable )
		{
			Point[] p = new Point[ points.Count ];
			// GetDrawPoint yields Count-1 turned points, which fill all but the last slot. The
			// pivot it uses is taken before RotateCenterEnabled changes below. At least two queued
			// points are required.
			GetDrawPoint().CopyTo( p , 0 );
			// 最後の点は一つ前の点と同じ
			p[ p.Length-1 ] = p[ p.Length-2 ];
			points = new Queue( p );
			angle = 0;
			RotateCenterEnabled = bEnable;
		}

		public void SetRotateCenter( int cx , int cy )
		{
			RotateCenter = new Point( cx , cy );
		}

		public int NumberOfTop()
		{
			// The trailing duplicate is not counted.
			return points.Count-1;
		}

		public Queue GetDrawPoint()
		{
			// With zero queued points the size would be -1, which throws OverflowException.
			Point[] p = new Point[ points.Count-1 ];
			Array.Copy( points.ToArray() , p , points.Count-1 );
			
			//回転計算
			Point[] an = new Point[ points.Count-1 ];

			//評価のために各座標の総和を頂点数で割って回転中心点を求める
			int XAverage=0, YAverage = 0;
			for( int i=0; i<an.Length; i++ )
			{
				XAverage += p[i].X;
				YAverage += p[i].Y;
			}

			if( an.Length != 0 )
			{
				// Integer division truncates the average; X values 0 and 5 give 2.
				XAverage /= an.Length;
				YAverage /= an.Length;
			}
			// 共有の回転中心があれば，その周りに回す
			if( !RotateCenterEnabled )
			{
				XAverage = RotateCenter.X;
				YAverage = RotateCenter.Y;
			}

			int l = 0;
			foreach( Point _p in p )
			{
				// 回転
				int x = _p.X - XAverage;
				int y = _p.Y - YAverage;
				// With points (0,0) and (4,0), pivot (2,0) and angle π, the two points swap
				// places; sin π is tiny and truncates to 0.
				int x1 = (int)( x*Math.Cos(this.angle) - y*Math.Sin(this.angle) );
				int y1 = (int)( x*Math.Sin(this.angle) + y*Math.Cos(this.angle) );

				x1 += XAverage;
				y1 += YAverage;

				an[l++] = new Point( x1 , y1 );
			}

			return new Queue(an);
		}

		public void DrawInfo( DrawTarget target )
		{
			// The cursor point is appended so the segment in progress also gets a length label.
			Point[] p = new Point[points.Count+ 1];
			Array.Copy( points.ToArray() , 0, p , 0, points.Count );
			p[ points.Count ] = currentPoint;

			for( int i=0; i<p.Length-1 ; i++ )
			{
				Point first = p[i];
				Point second = p[i+1];
				
				double line = Math.Sqrt( Math.Pow( Math.Abs(first.X - second.X) ,2 ) + Math.Pow(Math.Abs( first.Y - second.Y ) , 2 ) );
				line = Math.Round( line , MathUtil.DigitAllowed() );
				

				target.DrawString( line.ToString() , ( first.X + second.X ) / 2 , ( first.Y + second.Y ) / 2 );

				// From the second segment on, the turn at p[i] between its two neighbours is
				// labelled at that vertex.
				if( 0 < i )
				{
					Point AnglePoint = p[i-1];
					double _angle = CalcAngle( AnglePoint , second, first );
					_angle = Math.Round( _angle , MathUtil.DigitAllowed() );
					target.DrawString( _angle.ToString() , first.X , first.Y );
				}
			}
		}

		public void Scale( double Value )
		{
			// ScaleFlag を管理しなくても，Drawer で管理してる ストレートなので問題ない
			Point[] p = new Point[points.Count];
			Array.Copy( points.ToArray() , p , points.Count );
			
			for(int i=0 ; i<points.Count ; i++ )
			{
				// Scales about the origin with truncation.
				p[i] = new Point( (int)(p[i].X * Value) , (int)(p[i].Y * Value) ); 
			}

			points = new Queue( p );
		}

		public void Draw( DrawTarget dt )
		{
			if( HasCompleted() )
			{
				// The finished line is drawn from the turned points, without the trailing
				// duplicate.
				Queue qe = GetDrawPoint( );

				Point[] pe = new Point[qe.Count];
				Array.Copy( qe.ToArray() , 0, pe , 0, qe.Count );

				for( int i=0; i<pe.Length-1 ; i++ )
				{
					dt.DrawLine( pe[i].X , pe[i].Y  , pe[i+1].X , pe[i+1].Y );
				}	
			}
			else
			{
				// The preview uses the raw, unturned points.
				Point[] p = new Point[points.Count+ 1];
				Array.Copy( points.ToArray() , 0, p , 0, points.Count );

				// 最後の点が描かれないから
				p[ points.Count ] = currentPoint;

				for( int i=0; i<p.Length-1 ; i++ )
				{
					dt.DrawLine( p[i].X , p[i].Y  , p[i+1].X , p[i+1].Y );
				}
			}
		}

		public void SVGDraw( XmlWriter SVGWriter )
		{
			SVGWriter.WriteStartElement( "g" );
				SVGWriter.WriteStartElement( "defs" );
					SVGWriter.WriteStartElement( "shape" );
						// タイプ
						SVGWriter.WriteStartElement( "type" );
							SVGWriter.WriteString( "linegraph" );
						SVGWriter.WriteEndElement();

						// 座標
						SVGWriter.WriteStartElement( "points" );
							System.Text.StringBuilder SB = new System.Text.StringBuilder();
							// The metadata keeps the raw queue, duplicate included, and the angle
							// as a number, while the line elements below use the turned points.
							foreach( Point p in points )
							{
								SB.Append(p.X).Append(',').Append(p.Y).Append(' ');
							}
							SVGWriter.WriteString( SB.ToString() );
						SVGWriter.WriteEndElement();
						
						// 角度
						SVGWriter.WriteStartElement( "angle" );
							SVGWriter.WriteString( angle.ToString() );
						SVGWriter.WriteEndElement();
					SVGWriter.WriteEndElement();
				SVGWriter.WriteEndElement();

				// 確定した頂点を含ませて図形を描く
				Queue qe = GetDrawPoint( );

				Point[] pe = new Point[qe.Count];
				Array.Copy( qe.ToArray() , 0, pe , 0, qe.Count );

				for( int i=0; i<pe.Length-1 ; i++ )
				{
					SVGWriter.WriteStartElement( "line" );
						SVGWriter.WriteAttributeString( "fill" , "none" );
						SVGWriter.WriteAttributeString( "stroke" , "black" );
						SVGWriter.WriteAttributeString( "stroke-width" , "1" );
						SVGWriter.WriteAttributeString( "x1" , pe[i].X.ToString() );
						SVGWriter.WriteAttributeString( "y1" , pe[i].Y.ToString() );
						SVGWriter.WriteAttributeString( "x2" , pe[i+1].X.ToString() );
						SVGWriter.WriteAttributeString( "y2" , pe[i+1].Y.ToString() );
					SVGWriter.WriteEndElement();
				}	
				
			SVGWriter.WriteEndElement();
		}
	}
}

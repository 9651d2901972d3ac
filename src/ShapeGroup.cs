/*
 * Groups shapes so they move, scale and rotate as one. The constructor finds the centre of the
 * members' combined bounding box, makes it every member's rotation centre and switches each member
 * to shared rotation, so SetAngle turns them all about that point. ReleaseGroupedShape switches
 * them back, letting each member fold the turn into its own coordinates. Other calls are forwarded
 * to every member, and center is kept in step with moves and scaling so the pivot follows the
 * group.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace Draw2
{
	/// <summary>
	/// 図形のグループ
	/// </summary>
	internal class ShapeGroup :ShapeDrawer , Drawable
	{
		private ArrayList GroupedShapeList;
		private Point center;
		private double angle;

		public ShapeGroup( ArrayList groupedShapeList )
		{
			GroupedShapeList = groupedShapeList;
			// At this point the members are still in their own rotation mode, so the box reflects
			// where they currently draw.
			Rectangle rect = GetDrawArea();

			// Midpoint of the box, truncated; left 0 and right 101 give 50.
			int center_x = ( rect.Right + rect.Left ) / 2;
			int center_y = ( rect.Bottom + rect.Top ) / 2;
			
			center = new Point( center_x , center_y );

			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.SetRotateCenter( center_x , center_y );
				sd.EnableRotateCenter( false );
			}
		}

		public ArrayList ReleaseGroupedShape()
		{
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.EnableRotateCenter( true );
			}

			return GroupedShapeList;
		}

		public void NextPoint(int x , int y )
		{
		}

		public void CurrentPoint(int x , int y )
		{
		}

		public Point ModifyPoint( int x , int y )
		{
			return new Point(x , y );
		}

		public bool HasCompleted()
		{
			return true;
		}

		public ShapeDrawer NewShapeDrawer()
		{
			return null;
		}

		public void DrawInfo( DrawTarget target )
		{
		}

		public Rectangle GetDrawArea()
		{
			int left = int.MaxValue;
			int top = int.MaxValue;
			int right = int.MinValue;
			int bottom = int.MinValue; 

			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				Rectangle rect = sd.GetDrawArea();
				if( left > rect.Left )
				{
					left = rect.Left;
				}
				if( top > rect.Top )
				{
					top = rect.Top;
				}
				if( right < rect.Right )
				{
					right = rect.Right;
				}
				if( bottom < rect.Bottom )
				{
					bottom = rect.Bottom;
				}
			}

			// Union of the member boxes, built from each member's Left, Top, Right and Bottom.
			return new Rectangle(left , top , right-left , bottom-top);
		}

		public bool IsIncluded( int X , int Y )
		{
			Rectangle rect = GetDrawArea();
			// Inclusive bounds, unlike the strict tests in the member shapes.
			if( rect.Left <= X && rect.Right >= X &&
				rect.Top <= Y && rect.Bottom >= Y )
			{
				return true;
			}
			return false;
		}

		public int NumberOfTop()
		{
			return 0;
		}

		public Queue GetDrawPoint()
		{
			return null;
		}

		public void SetPos( int dx , int dy )
		{
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.SetPos( dx , dy );
			}

			center.Offset( dx , dy );
			// Member SetPos calls leave their RotateCenter behind, so the pivot is reset to the
			// moved centre.
			SetRotateCenter( center.X , center.Y );
		}

		public void SetAngle( double angle )
		{
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.SetAngle( angle );
			}

			this.angle = angle;
		}

		// 座標を隣接させて回転，図形の設定が外部のみに有効化
		public void EnableRotateCenter( bool bEnable )
		{
			if( bEnable )
			{
				foreach( ShapeDrawer sd in GroupedShapeList )
				{
					sd.EnableRotateCenter( bEnable );
				}
			}
			else
			{
				foreach( ShapeDrawer sd in GroupedShapeList )
				{
					sd.EnableRotateCenter( false );
				}
			}
		}

		public void SetRotateCenter( int cx , int cy )
		{
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.SetRotateCenter( cx , cy );
			}
		}

		public void Scale( double Value )
		{
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.Scale( Value );
			}

			// The centre is scaled about the origin like the members and truncated, which keeps
			// the pivot in step with them.
			int center_x = (int)( center.X * Value );
			int center_y = (int)( center.Y * Value );
			center = new Point( center_x , center_y );
			SetRotateCenter(center.X , center.Y );
		}
		
		public void Draw(DrawTarget dt )
		{
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				// Members are drawn in list order.
				sd.Draw( dt );
			}
		}

		public void SVGDraw( XmlWriter SVGWriter )
		{
			
			foreach( ShapeDrawer sd in GroupedShapeList )
			{
				sd.SVGDraw( SVGWriter );
			}
		}
	}
}

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Draw2
{
    /// <summary>
    /// A shape built from successive mouse points that can be moved, rotated, scaled and
    /// hit-tested.
    /// </summary>
    interface ShapeDrawer : Drawable 
    {
        void NextPoint(int x, int y);//提供下一个数据点
        void CurrentPoint(int x, int y);//提供跟随点，currentP=(x,y);
        Point ModifyPoint(int x, int y);
        bool HasCompleted();
        /// <summary>
        /// Returns a new empty drawer of the same kind, used to begin the next shape.
        /// </summary>
        ShapeDrawer NewShapeDrawer();
        Rectangle GetDrawArea();
        bool IsIncluded(int X, int Y);
        void SetPos(int dx, int dy);
        void SetAngle(double angle);
        int NumberOfTop();
        Queue GetDrawPoint();
        void DrawInfo(DrawTarget target);
        void Scale(double Value);
        void EnableRotateCenter(bool bEnable);
        void SetRotateCenter(int cx, int cy);
    }
}

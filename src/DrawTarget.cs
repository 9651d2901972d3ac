/*
 * Declares the drawing primitives that shapes call when they render through Drawable.Draw.
 * Positions are given either as int x/y pairs or as System.Drawing Point and Rectangle values.
 * Each implementation chooses the surface the output lands on. CirclePointDrawer, for example,
 * calls only DrawCirclePoint.
 */
using System;
using System.Drawing;

namespace Draw2
{
    interface DrawTarget
    {
        void DrawLine(int x1, int y1, int x2, int y2);
        void DrawBrokenLine(int x1, int y1, int x2, int y2);
        void DrawLine(Point p1, Point p2);
        void DrawBrokenLine(Point p1, Point p2);
        void DrawPolygon(Point[] points);
        void DrawString(String str,int x, int y, int size);
        void DrawString(String str, int x, int y);
        void DrawEclipse(int x, int y, int width, int height);
        void DrawEclipse(int x, int y, int width, int height, double angle);
        void DrawEclipse(int x, int y, int width, int height, Point center, double angle);
        void DrawEllipse(int x,int y, int width, int height, double angle);
        void DrawEllipse(int x, int y, int width, int height, double angle, int beginAngle, int endAngle);
        void DrawFan(int x, int y, int width, int height, double angle, int beginAngle, int endAngle);
        void DrawPoint(int x, int y);
        void DrawCirclePoint(int x, int y);
        void DrawBlackPoint(int x, int y);
        void DrawArc(Rectangle rect, float startAngle, float sweepAngle);
        void DrawBrokenArc(Rectangle rect, float startAngle, float sweepAngle);
        void DrawEllipseArc(Point[] points);
    }
}

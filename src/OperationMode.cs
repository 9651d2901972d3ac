/*
 * Receives mouse, key and paint events for one editing mode, and exposes IsNull and RemoveShape to
 * its callers.
 */
using System.Windows.Forms;

namespace Draw2
{
    interface OperationMode
    {
        void OnMouseDown(MouseEventArgs e);
        void OnMouseUp(MouseEventArgs e);
        void OnMouseMove(MouseEventArgs e);
        void OnKeyDown(KeyEventArgs e);
        void OnKeyUp(KeyEventArgs e);
        void OnPaint(PaintEventArgs e);
        bool IsNull();
        void RemoveShape();
    }
}

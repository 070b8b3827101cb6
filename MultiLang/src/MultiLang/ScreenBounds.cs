/*
 * A black-backed control that holds one screen, inset by half the grip width so that a 5-pixel
 * margin shows around it. The margin turns blue, and a blue border is drawn, whenever the
 * mouse-over or modifiable flag is set. The control passes its hit testing through, so nothing in
 * it sets those flags; callers set them through the public properties. It also keeps the index,
 * caption, default visibility and default rectangle it was built with.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MultiLang
{
    public class ScreenBounds : UserControl
    {
        private const int WM_NCHITTEST = 0x0084;
        private const int HTTRANSPARENT = -1;
        private const int GRIP_WIDTH = 10;

        public ScreenBounds(ScreenBase childScreen, int index, string caption, bool isVisible, Rectangle rect)
            : base()
        {
            // The child is sized against the control's current size and anchored on all four
            // sides, so the 5-pixel margin stays the same as the control is resized.
            childScreen.Location = new Point(GripWidth / 2, GripWidth / 2);
            childScreen.Size = new Size(this.Width - GripWidth, this.Height - GripWidth);
            childScreen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(childScreen);

            this.index = index;
            this.caption = caption;
            this.defaultVisible = isVisible;
            this.defaultRect = rect;
            this.BackColor = Color.Black;

            this.MinimumSize = new Size(MinWidth, MinWidth);
        }

        int index;
        string caption;
        bool defaultVisible;
        Rectangle defaultRect;

        bool isMouseOver = false;
        bool isModifiable = false;

        protected override void WndProc(ref Message m)
        {
            // Answering HTTRANSPARENT sends mouse input aimed at this control to the window
            // beneath it in the same thread.
            if (m.Msg == WM_NCHITTEST)
            {
                // Ignore NCHITTEST meessage
                m.Result = new IntPtr(HTTRANSPARENT);
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsActive)
            {
                // A 10-pixel pen drawn along the control's edge shows only its inner half, which
                // matches the margin left around the child.
                using (Pen p = new Pen(Color.Blue, GripWidth))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, Width, Height);
                    p.Dispose();
                }
            }
        }

        public bool IsMouseOver
        {
            get { return this.isMouseOver; }
            set
            {
                this.isMouseOver = value;
                this.BackColor = IsActive ? Color.Blue : Color.Black;
            }
        }
        public bool IsModifiable
        {
            get { return this.isModifiable; }
            set
            {
                this.isModifiable = value;
                this.BackColor = IsActive ? Color.Blue : Color.Black;
            }
        }
        bool IsActive
        {
            get { return IsMouseOver || IsModifiable; }
        }
        public int Index
        {
            get { return this.index; }
        }
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
        public bool DefaultVisible
        {
            get { return this.defaultVisible; }
        }
        public Rectangle DefaultRect
        {
            get { return this.defaultRect; }
        }

        public static int GripWidth
        {
            get { return GRIP_WIDTH; }
        }
        public static int MinWidth
        {
            get { return 20; }
        }
    }

    /// <summary>
    /// Horizontal positions use the low nibble and vertical ones the next nibble, so one of each
    /// can be combined: Left | Top = 0x11.
    /// </summary>
    [Flags]
    public enum CursorPosition
    {
        None = 0x0,
        Left = 0x1,
        Center = 0x2,
        Right = 0x4,
        Top = 0x10,
        Middle = 0x20,
        Bottom = 0x40
    }
}

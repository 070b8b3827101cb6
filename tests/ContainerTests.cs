/*
 * Tests how the container moves, resizes and scales a ScreenBounds panel under simulated drags,
 * hovers and form resizes. Each test gets a fresh Host holding one panel at 100,100 sized 200x150,
 * and Dispose tears the host down afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace MultiLang.Tests
{
    public class ContainerTests : IDisposable
    {
        readonly Host host = new Host();
        readonly ScreenBounds panel = new ScreenBounds(new SubVideoScreen(), 0, "Main", true, Rectangle.Empty);

        public ContainerTests()
        {
            this.panel.Bounds = new Rectangle(100, 100, 200, 150);
            this.host.Container.Controls.Add(this.panel);
        }

        public void Dispose()
        {
            this.host.Dispose();
        }

        [Fact]
        public void DraggingTheMiddleMovesAPanelAndAnEdgeResizesItDownToTheMinimum()
        {
            // A drag from the panel's middle moves it by the mouse delta of 30,20, so 100,100
            // becomes 130,120 and the size is kept.
            this.host.Container.Drag(new Point(200, 175), new Point(230, 195));
            Assert.Equal(new Rectangle(130, 120, 200, 150), this.panel.Bounds);

            // The right edge, dragged past the left one.
            this.host.Container.Drag(new Point(325, 195), new Point(75, 195));
            // The drag starts near the right edge, 130+200 = 330, and ends at x 75, left of the
            // panel; the width is clamped to MinWidth instead of going negative, and x stays 130.
            Assert.Equal(new Rectangle(130, 120, ScreenBounds.MinWidth, 150), this.panel.Bounds);
        }

        [Fact]
        public void HoverShowsWhatADragWouldDo()
        {
            this.host.Container.Hover(new Point(200, 175));
            Assert.Equal(Cursors.SizeAll, this.host.Container.Cursor);
            Assert.True(this.panel.IsMouseOver);
            // 295,105 lies near the top-right corner at 300,100, so the cursor shows a diagonal
            // resize.
            this.host.Container.Hover(new Point(295, 105));
            Assert.Equal(Cursors.SizeNESW, this.host.Container.Cursor);
            this.host.Container.Hover(new Point(50, 50));
            Assert.Equal(Cursors.Arrow, this.host.Container.Cursor);
            Assert.False(this.panel.IsMouseOver);
        }

        [Fact]
        public void ResizingTheContainerScalesItsPanels()
        {
            // A drag that does not move picks the panel without changing its bounds.
            this.host.Container.Drag(new Point(200, 175), new Point(200, 175));
            this.host.Form.ClientSize = new Size(400, 300);
            // Halving the container from 800x600 to 400x300 scales every coordinate by one half:
            // 100,100,200,150 becomes 50,50,100,75.
            Assert.Equal(new Rectangle(50, 50, 100, 75), this.panel.Bounds);

            // The panel, still picked, is dragged on from where the resize put it.
            this.host.Container.Drag(new Point(100, 87), new Point(110, 97));
            Assert.Equal(new Rectangle(60, 60, 100, 75), this.panel.Bounds);
        }
    }
}

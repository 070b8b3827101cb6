using System.Drawing;
using Xunit;

namespace MultiLang.Tests
{
    public class ContainerTests
    {
        readonly TestContainer container = new TestContainer { Size = new Size(800, 600) };
        readonly ScreenBounds panel = new ScreenBounds(new SubVideoScreen(), 0, "Main", true, Rectangle.Empty);

        public ContainerTests()
        {
            this.panel.Bounds = new Rectangle(100, 100, 200, 150);
            this.container.Controls.Add(this.panel);
        }

        [Fact]
        public void DraggingTheMiddleMovesAPanelAndAnEdgeResizesItDownToTheMinimum()
        {
            this.container.Drag(new Point(200, 175), new Point(230, 195));
            Assert.Equal(new Rectangle(130, 120, 200, 150), this.panel.Bounds);

            // The right edge, dragged past the left one.
            this.container.Drag(new Point(325, 195), new Point(75, 195));
            Assert.Equal(new Rectangle(130, 120, ScreenBounds.MinWidth, 150), this.panel.Bounds);
        }

        [Fact]
        public void ResizingTheContainerScalesItsPanels()
        {
            this.container.Size = new Size(400, 300);
            Assert.Equal(new Rectangle(50, 50, 100, 75), this.panel.Bounds);
        }
    }
}

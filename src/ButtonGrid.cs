using System.Windows.Forms;

namespace Jingle.Controls
{
    /// <summary>
    /// A panel that lays its buttons out column by column, GetMaxColumnCount() buttons to a column,
    /// in the order of its Controls, each sized to share the panel evenly.
    /// </summary>
    public sealed class ButtonGrid : Panel
    {
        private const int Gap = 4;

        private int maxColumnCount = 1;

        public int GetMaxColumnCount()
        {
            return this.maxColumnCount;
        }

        public void SetMaxColumnCount(int value)
        {
            this.maxColumnCount = value;
            this.RebuildLayout();
        }

        public void RebuildLayout()
        {
            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int columns = (this.Controls.Count + this.maxColumnCount - 1) / this.maxColumnCount;
            if (columns == 0)
            {
                return;
            }
            int width = this.ClientSize.Width / columns;
            int height = this.ClientSize.Height / this.maxColumnCount;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].SetBounds(i / this.maxColumnCount * width + Gap / 2, i % this.maxColumnCount * height + Gap / 2, width - Gap, height - Gap);
            }
        }
    }
}

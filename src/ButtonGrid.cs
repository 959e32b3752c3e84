using System.Windows.Forms;

namespace Jingle.Controls
{
    /// <summary>
    /// A panel that lays its buttons out column by column, GetRowCount() buttons to a column,
    /// in the order of its Controls, each sized to share the panel evenly.
    /// </summary>
    public sealed class ButtonGrid : Panel
    {
        private const int Gap = 4;

        private int rowCount = 1;

        public int GetRowCount()
        {
            return this.rowCount;
        }

        public void SetRowCount(int value)
        {
            this.rowCount = value;
            this.RebuildLayout();
        }

        public void RebuildLayout()
        {
            this.PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int columns = (this.Controls.Count + this.rowCount - 1) / this.rowCount;
            if (columns == 0)
            {
                return;
            }
            int width = this.ClientSize.Width / columns;
            int height = this.ClientSize.Height / this.rowCount;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].SetBounds(i / this.rowCount * width + Gap / 2, i % this.rowCount * height + Gap / 2, width - Gap, height - Gap);
            }
        }
    }
}

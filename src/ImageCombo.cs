/*
 * Owner-drawn combo box: each item paints its background and focus rectangle, then its image from
 * ImageList at the left edge when the index is valid, then its text. When an image is drawn, the
 * text is shifted right past it. OnDrawItem runs only when the combo's DrawMode is an owner-draw
 * mode.
 */
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// A ComboBox that draws each ImageComboItem with its image from ImageList, then its text.
    /// </summary>
    public class ImageCombo : ComboBox
    {
        private ImageList imageList;

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            // Index is -1 when the edit area is drawn with nothing selected, so there is no item
            // to read.
            if (e.Index < 0)
            {
                return;
            }
            object entry = Items[e.Index];
            int textLeft = e.Bounds.Left;
            ImageComboItem item = entry as ImageComboItem;
            // Entries that aren't ImageComboItem, or whose image index falls outside the list, get
            // text only, starting at the left edge.
            if (item != null && imageList != null && item.ImageIndex >= 0 && item.ImageIndex < imageList.Images.Count)
            {
                imageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);
                // For example, with 16-pixel images the text starts 18 pixels right of the item's
                // left edge.
                textLeft += imageList.ImageSize.Width + 2;
            }
            // e.ForeColor reflects the item's state, so a selected item gets the highlight text
            // colour. The using block disposes the brush on every draw.
            using (Brush brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(entry.ToString(), e.Font, brush, textLeft, e.Bounds.Top);
            }
            // Calling base last raises the DrawItem event, so handlers can paint over this
            // drawing.
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// An entry of an ImageCombo: its text and the index of its image.
    /// </summary>
    public class ImageComboItem
    {
        private string text;
        private int imageIndex;

        public ImageComboItem(string text, int imageIndex)
        {
            this.text = text;
            this.imageIndex = imageIndex;
        }

        public string Text
        {
            get { return text; }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

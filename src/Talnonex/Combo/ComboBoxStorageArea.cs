/*
 * Owner-drawn combo box that lists storage devices and areas as an indented tree. Each item index
 * must have a StorageAreaInfo at the same index in the list passed to the constructor, and
 * ImageListCombo must hold an image under each item's Icon key before items are drawn. OnDrawItem
 * paints each item into an off-screen bitmap and then copies it onto the item bounds.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Talnonex.ConversionUtility.DataTypes;

namespace Talnonex.Combo
{
    public class ComboBoxStorageArea : ComboBox
    {
        #region Dispose resources

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public ImageList ImageListCombo
        {
            get { return imageList; }
            set { imageList = value; }
        }
        #endregion
        
        /// <summary>
        /// Runs parallel to Items, so entry i describes combo item i. The list is kept by
        /// reference, so later changes to it appear on the next redraw.
        /// </summary>
        System.Collections.ArrayList availableDrives;
        public ComboBoxStorageArea(System.Collections.ArrayList avlDrives)
        {
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            availableDrives = avlDrives;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle rect = e.Bounds;

            

            Bitmap source = new Bitmap(rect.Width, e.Bounds.Height, e.Graphics);
            Graphics graphics = Graphics.FromImage(source);

            int level;
            try 
	        {	        
                // An index of -1 or an entry that is not a StorageAreaInfo throws here, and the
                // level falls back to 0.
                StorageAreaInfo curInfo = (StorageAreaInfo)availableDrives[e.Index];
                level = curInfo.Level;
	        }
	        catch (Exception)
	        {
		
		        level = 0;
	        }

            // The indent is 20 px per level. For example, level 2 gives 40, so the icon starts at
            // x=46 and the text at x=68. The edit portion of the closed box drops the indent.
            int spaceLeft = level * 20;
            if ((e.State & DrawItemState.ComboBoxEdit) != 0)
            {
                spaceLeft = 0;
            }
            if (e.Index == -1)
            {
                graphics.Dispose();
                source.Dispose();
                return;
            }
            else
            {
                StorageAreaInfo curInfo = (StorageAreaInfo)availableDrives[e.Index];

                string comboItem = curInfo.ComboItem; 
                string imageName = curInfo.Icon;

                // erase background
                using (SolidBrush backBrush = new SolidBrush(e.BackColor))
                    graphics.FillRectangle(backBrush, new Rectangle(0, 0, source.Width, source.Height));

               
                
                // The text is centred vertically using integer division: a 20 px item with a 15 px
                // font gives y=2.
                using (SolidBrush foreBrush = new SolidBrush(e.ForeColor))
                    graphics.DrawString(comboItem,
                                e.Font, foreBrush, new Point(28 + spaceLeft, (source.Height - e.Font.Height) / 2));

                // Draw the appropriate image based on the file type

                System.Console.WriteLine(imageName.ToString());

                // The icon is drawn at 16x16 at the top of the item. A key missing from the image
                // list yields no image, so every Icon key must be present.
                graphics.DrawImage(ImageListCombo.Images[imageName],
                                                         new Rectangle(new Point(6 + spaceLeft, 0),
                                                         new Size(16, 16)));
                e.Graphics.DrawImage(source, e.Bounds.X, e.Bounds.Y);
                graphics.Dispose();
                source.Dispose();
                
            }
        }
    }
}

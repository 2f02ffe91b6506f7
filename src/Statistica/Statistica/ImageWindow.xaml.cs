/*
 * A grid cell that shows an OpenCV Mat in a Windows Forms picture box. It reports two user actions
 * to its owner, tagged with the number fixed at construction: double-clicks on the picture and
 * clicks on the type button.
 */
using OpenCvSharp;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Statistica
{
    // 单个图像窗口：Chect 的图像网格中的一格
    public partial class ImageWindow : UserControl
    {
        /// <summary>
        /// Set once in the constructor. It is the only way listeners can tell cells apart.
        /// </summary>
        private int ID;
        public string Code { get; set; } = "";

        public event System.Windows.Forms.MouseEventHandler _MouseDoubleClick;
        public event EventHandler<MouseClickedEventArgs> _TypeClick;

        public ImageWindow(int id)
        {
            InitializeComponent();
            ID = id;
        }

        // 显示图像
        public void DispImage(Mat image)
        {
            // The Mat is encoded to BMP in memory and decoded into a System.Drawing.Bitmap that
            // the picture box can display.
            picture.Image = new System.Drawing.Bitmap(image.ToMemoryStream(".bmp"));
        }

        // 清除图像
        public void ClearImage()
        {
            picture.Image = null;
        }

        private void Picture_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The sender passed on is the boxed int ID, not this control.
            _MouseDoubleClick?.Invoke(ID, e);
        }

        private void Type_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the double-click event, the sender here is the control itself, and the ID
            // travels in the event args.
            _TypeClick?.Invoke(this, new MouseClickedEventArgs { ID = ID });
        }
    }

    public class MouseClickedEventArgs : EventArgs
    {
        public int ID { get; set; }
    }
}

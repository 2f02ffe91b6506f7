/*
 * Lets the user collect folders through a folder dialog. Starting a check then builds a Chect
 * window, loads every listed folder into its shared product dictionary and ID list, shows the
 * number of products and opens it.
 */
using System.Windows;

namespace Statistica
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        // 添加文件夹
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only a confirmed dialog adds a folder; cancelling changes nothing.
                FolderList.Items.Add(new FolderPath { Path = folderBrowserDialog.SelectedPath });
            }
        }

        // 开始检查：载入所有文件夹的产品并打开检查窗口
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Chect chect = new Chect();
            // The list order decides which folder's images come first for each ID and how the
            // indexes are numbered.
            foreach (FolderPath folder in FolderList.Items)
            {
                chect.selectedPaths.Add(folder);
                folder.LoadProducts(chect.producenums, chect.selectedIDs);
            }
            // The count is of distinct product IDs, not of image files.
            chect.IDCount.Content = "产品个数:  " + chect.selectedIDs.Count.ToString();
            chect.Show();
        }
    }
}

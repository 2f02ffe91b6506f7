/*
 * Shows up to six product images side by side so a user can browse products and flag individual
 * images. A product list in dataGrid2 is backed by selectedIDs. producenums maps each product ID
 * to its image paths, its per-image flags and its creation time. Choosing a row clears the six
 * ImageWindow tiles and then loads that product's images into them concurrently. Ticking a tile's
 * checkbox writes back into the matching slot of the product's Mark list, which the menu uses to
 * list flagged products or to copy flagged image files to a folder. Other handlers filter the list
 * by ID text, minimum image count or time range, change the tile layout, and let one tile fill the
 * grid on double-click.
 */
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MenuItem = System.Windows.Controls.MenuItem;
using System.IO;
namespace Statistica
{
    public partial class Chect : System.Windows.Window
    {
        /// <summary>
        /// Grid cell of the tile that is currently enlarged. It is saved on the first double-click
        /// so the second one can put the tile back. Only one pair exists, matching the single
        /// isExpanded flag.
        /// </summary>
        private int Old_Row, Old_Col; 
        /// <summary>
        /// Maps a product ID to its data. Every handler here looks products up by key with the
        /// indexer, so each ID shown in dataGrid2 must have an entry here, or the lookup throws
        /// KeyNotFoundException. This class reads the dictionary and edits Mark values, but never
        /// adds entries.
        /// </summary>
        public Dictionary<string, Product> producenums =  new Dictionary<string, Product>();
        /// <summary>
        /// The full product list. Filters bind other collections to dataGrid2 but never change this
        /// one, so clearing the search or choosing the full-data menu entry brings every row back.
        /// </summary>
        public ObservableCollection<ProdectNum> selectedIDs = new ObservableCollection<ProdectNum>();
        public ObservableCollection<FolderPath> selectedPaths = new ObservableCollection<FolderPath>();

        /// <summary>
        /// The six image tiles. The handlers below map the number carried by an event (e.ID, or the
        /// sender on double-click) back to windowN, and tile N reads and writes Mark slot N−1.
        /// </summary>
        private ImageWindow window1 = new ImageWindow(1);
        private ImageWindow window2 = new ImageWindow(2);
        private ImageWindow window3 = new ImageWindow(3);
        private ImageWindow window4 = new ImageWindow(4);
        private ImageWindow window5 = new ImageWindow(5);
        private ImageWindow window6 = new ImageWindow(6);
        /// <summary>
        /// True while one tile fills the whole grid. While it is set, the next double-click
        /// restores the layout instead of enlarging another tile.
        /// </summary>
        private bool isExpanded = false;

        /// <summary>
        /// Wiring happens before the first layout. dataGrid2 starts bound to the full list, every
        /// tile's checkbox event goes to Window__TypeClick, and LoadWindows builds the default 2x3
        /// grid.
        /// </summary>
        public Chect()
        {
            InitializeComponent();
 

            optionsComboBox.SelectionChanged += OptionsComboBox_SelectionChanged;

            dataGrid2.ItemsSource = selectedIDs;
            window1._TypeClick += Window__TypeClick;
            window2._TypeClick += Window__TypeClick;
            window3._TypeClick += Window__TypeClick;
            window4._TypeClick += Window__TypeClick;
            window5._TypeClick += Window__TypeClick;
            window6._TypeClick += Window__TypeClick;
            LoadWindows(); // 初始化窗口

        }

        /// <summary>
        /// Copies a tile's checkbox state into the Mark list of the product the tile shows: tile N
        /// writes Mark[N−1] of producenums[Code]. For example, checking window3 while it shows
        /// product "A" sets producenums["A"].Mark[2] to true. A tile with an empty Code is skipped,
        /// so ticking a cleared or empty tile changes no data.
        /// </summary>
        private void Window__TypeClick(object sender, MouseClickedEventArgs e)
        {
            switch (e.ID)
            {
                case 1:
                    if (window1.Code != "")
                    {
                        producenums[window1.Code].Mark[0] = (bool)window1.type.IsChecked;
                    }
                    break;
                case 2:
                    if (window2.Code != "")
                    {
                        producenums[window2.Code].Mark[1] = (bool)window2.type.IsChecked;
                    }
                    break;
                    case 3:
                    if (window3.Code != "")
                    {
                        producenums[window3.Code].Mark[2] = (bool)window3.type.IsChecked;
                    }
                    break;
                case 4:
                    if (window4.Code != "")
                    {
                        producenums[window4.Code].Mark[3] = (bool)window4.type.IsChecked;
                    }
                    break;
                case 5:
                    if (window5.Code != "")
                    {
                        producenums[window5.Code].Mark[4] = (bool)window5.type.IsChecked;
                    }
                    break;
                case 6:
                    if (window6.Code != "")
                    {
                        producenums[window6.Code].Mark[5] = (bool)window6.type.IsChecked;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the default grid of 2 rows by 3 columns. Tiles 1–3 go across the top row and
        /// tiles 4–6 across the bottom. Each tile's double-click is also routed to the zoom
        /// handler. The constructor runs this once, so the handlers are attached once, and later
        /// layout changes only move tiles.
        /// </summary>
        private void LoadWindows()
        {
            // 清除现有的行和列定义
            int row = 2;
            int col = 3;


            // Clearing first makes the grid's rows and columns exactly the ones added below,
            // rather than extra ones appended to whatever was there.
            ImageGrid.RowDefinitions.Clear();
            ImageGrid.ColumnDefinitions.Clear();
            // 添加行定义
            for (int i = 0; i < row; i++)
            {
                RowDefinition rowDef = new RowDefinition();
                ImageGrid.RowDefinitions.Add(rowDef);
            }

            // 添加列定义
            for (int i = 0; i < col; i++)
            {
                ColumnDefinition colDef = new ColumnDefinition();
                ImageGrid.ColumnDefinitions.Add(colDef);
            }

           

            
            // 将窗口添加到相应的位置
            window1._MouseDoubleClick += ImageWindows_MouseDoubleClick;
            Grid.SetRow(window1, 0);
            Grid.SetColumn(window1, 0);
            ImageGrid.Children.Add(window1);

            window2._MouseDoubleClick += ImageWindows_MouseDoubleClick;
            Grid.SetRow(window2, 0);
            Grid.SetColumn(window2, 1);
            ImageGrid.Children.Add(window2);

            window3._MouseDoubleClick += ImageWindows_MouseDoubleClick;
            Grid.SetRow(window3, 0);
            Grid.SetColumn(window3, 2);
            ImageGrid.Children.Add(window3);

            window4._MouseDoubleClick += ImageWindows_MouseDoubleClick;
            Grid.SetRow(window4, 1);
            Grid.SetColumn(window4, 0);
            ImageGrid.Children.Add(window4);

            window5._MouseDoubleClick += ImageWindows_MouseDoubleClick;
            Grid.SetRow(window5, 1);
            Grid.SetColumn(window5, 1);
            ImageGrid.Children.Add(window5);

            window6._MouseDoubleClick += ImageWindows_MouseDoubleClick;
            Grid.SetRow(window6, 1);
            Grid.SetColumn(window6, 2);
            ImageGrid.Children.Add(window6);





        }

        //双击放大显示
        private void ImageWindows_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The sender here is the tile's number as a boxed int, not the control itself; the
            // switch maps it back to windowN.
            int window = (int)sender;
            // To enlarge a tile, every child is hidden first. The clicked tile then gets a span
            // covering all current rows and columns and moves to cell (0,0). For example, in the
            // 2x3 layout, double-clicking tile 5 at (1,1) stores Old_Row=1 and Old_Col=1, then
            // sets RowSpan 2 and ColumnSpan 3.
            if (!isExpanded)
            {
                // 放大被双击的窗口
                foreach (UIElement child in ImageGrid.Children)
                {
                    child.Visibility = Visibility.Collapsed;
                }
                switch (window)
                {
                    case 1:
                        Grid.SetRowSpan(window1, ImageGrid.RowDefinitions.Count);
                        Grid.SetColumnSpan(window1, ImageGrid.ColumnDefinitions.Count);
                        window1.Visibility = Visibility.Visible;
                        // The old cell must be read before SetRow and SetColumn below. Otherwise
                        // the saved cell would always be (0,0) and the tile could not return to
                        // its place.
                        Old_Row = Grid.GetRow(window1);
                        Old_Col = Grid.GetColumn(window1);
                        Grid.SetRow(window1, 0);
                        Grid.SetColumn(window1, 0);
                        isExpanded = true;
                        break;
                    case 2:
                        Grid.SetRowSpan(window2, ImageGrid.RowDefinitions.Count);
                        Grid.SetColumnSpan(window2, ImageGrid.ColumnDefinitions.Count);
                        window2.Visibility = Visibility.Visible;
                        Old_Row = Grid.GetRow(window2);
                        Old_Col = Grid.GetColumn(window2);
                        Grid.SetRow(window2, 0);
                        Grid.SetColumn(window2, 0);
                        isExpanded = true;
                        break;
                    case 3:
                        Grid.SetRowSpan(window3, ImageGrid.RowDefinitions.Count);
                        Grid.SetColumnSpan(window3, ImageGrid.ColumnDefinitions.Count);
                        window3.Visibility = Visibility.Visible;
                        Old_Row = Grid.GetRow(window3);
                        Old_Col = Grid.GetColumn(window3);
                        Grid.SetRow(window3, 0);
                        Grid.SetColumn(window3, 0);
                        isExpanded = true;
                        break;
                    case 4:
                        Grid.SetRowSpan(window4, ImageGrid.RowDefinitions.Count);
                        Grid.SetColumnSpan(window4, ImageGrid.ColumnDefinitions.Count);
                        window4.Visibility = Visibility.Visible;
                        Old_Row = Grid.GetRow(window4);
                        Old_Col = Grid.GetColumn(window4);
                        Grid.SetRow(window4, 0);
                        Grid.SetColumn(window4, 0);
                        isExpanded = true;
                        break;
                    case 5:
                        Grid.SetRowSpan(window5, ImageGrid.RowDefinitions.Count);
                        Grid.SetColumnSpan(window5, ImageGrid.ColumnDefinitions.Count);
                        window5.Visibility = Visibility.Visible;
                        Old_Row = Grid.GetRow(window5);
                        Old_Col = Grid.GetColumn(window5);
                        Grid.SetRow(window5, 0);
                        Grid.SetColumn(window5, 0);
                        isExpanded = true;
                        break;
                    case 6:

                        Grid.SetRowSpan(window6, ImageGrid.RowDefinitions.Count);
                        Grid.SetColumnSpan(window6, ImageGrid.ColumnDefinitions.Count);
                        window6.Visibility = Visibility.Visible;
                        Old_Row = Grid.GetRow(window6);
                        Old_Col = Grid.GetColumn(window6);
                        Grid.SetRow(window6, 0);
                        Grid.SetColumn(window6, 0);
                        isExpanded = true;
                        break;
                }

            }
            else
            {
                // 还原所有窗口到原始位置
                switch (window)
                {
                    // While a tile is enlarged it is the only visible one, so the second
                    // double-click comes from it, and it gets its saved cell back.
                    case 1:
                        Grid.SetRow(window1, Old_Row);
                        Grid.SetColumn(window1, Old_Col);
                        break;
                    case 2:
                        Grid.SetRow(window2, Old_Row);
                        Grid.SetColumn(window2, Old_Col);
                        break;
                    case 3:
                        Grid.SetRow(window3, Old_Row);
                        Grid.SetColumn(window3, Old_Col);
                        break;
                    case 4:
                        Grid.SetRow(window4, Old_Row);
                        Grid.SetColumn(window4, Old_Col);
                        break;
                    case 5:
                        Grid.SetRow(window5, Old_Row);
                        Grid.SetColumn(window5, Old_Col);
                        break;
                    case 6:
                        Grid.SetRow(window6, Old_Row);
                        Grid.SetColumn(window6, Old_Col);
                        break;

                }

                // Every child is made visible again with spans reset to 1. This ends the
                // single-tile view whichever tile was enlarged.
                foreach (UIElement child in ImageGrid.Children)
                {
                    child.Visibility = Visibility.Visible;
                    Grid.SetRowSpan(child, 1);
                    Grid.SetColumnSpan(child, 1);


                }


                isExpanded = false;
            }

        }

        /// <summary>
        /// Rebuilds the grid for the layout text chosen in optionsComboBox. Any text other than
        /// "1x2", "2x2" or "2x3" falls through to a single 1x1 cell showing tile 1 only. Tiles left
        /// out of the new layout are removed from the grid but keep their image, Code and checkbox
        /// state, since the objects themselves are untouched.
        /// </summary>
        private void OptionsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = optionsComboBox.SelectedItem as ComboBoxItem;
            if (selectedItem != null)
            {
                string selection = selectedItem.Content.ToString();


                // Determine the layout based on the selected option
                int rows = 1;
                int columns = 1;

                ImageGrid.RowDefinitions.Clear();
                ImageGrid.ColumnDefinitions.Clear();
                // All children are removed before the layout is rebuilt, so AddControlToGrid below
                // always adds. Its Contains check only matters if it is called without this clear.
                ImageGrid.Children.Clear();
                if (selection == "1x2")
                {
                   
                    rows = 1;
                    columns = 2;
                }
   

                else if (selection == "2x2")
                {

                    rows = 2;
                    columns = 2;
                }
                else if (selection == "2x3")
                {
                    rows = 2;
                    columns = 3;
                }

                // 添加行定义
                for (int i = 0; i < rows; i++)
                {
                    ImageGrid.RowDefinitions.Add(new RowDefinition());
                }

                // 添加列定义
                for (int i = 0; i < columns; i++)
                {
                    ImageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                }

                // 放置控件到适当的位置
                // 放置控件到新的网格中
                AddControlToGrid(window1, 0, 0);
                // Placement: 1x2 shows tiles 1 and 2; 2x2 shows tiles 1–4, with tile 3 at (1,0)
                // and tile 4 at (1,1); 2x3 also adds tile 5 at (0,2) and tile 6 at (1,2).
                if (columns > 1) AddControlToGrid(window2, 0, 1);
                if (rows > 1) AddControlToGrid(window3, 1, 0);
                if (rows > 1 && columns > 1) AddControlToGrid(window4, 1, 1);
                if (columns > 2) AddControlToGrid(window5, 0, 2);
                if (rows > 1 && columns > 2) AddControlToGrid(window6, 1, 2);
            }
        }

        /// <summary>
        /// Sets the attached row and column first, then adds the control only if it is not yet a
        /// child. WPF throws if the same element is added to a panel twice.
        /// </summary>
        private void AddControlToGrid(UserControl control, int row, int column)
        {
            Grid.SetRow(control, row);
            Grid.SetColumn(control, column);

            if (!ImageGrid.Children.Contains(control))
            {
                ImageGrid.Children.Add(control);
            }
        }
        /// <summary>
        /// When a row is selected, all six tiles are first reset to the "未设置" text, unchecked, an
        /// empty Code and no image. Tiles beyond the new product's image count therefore stay blank
        /// instead of showing the previous product. The empty Code also stops Window__TypeClick
        /// from writing into the old product. A null selection leaves the tiles as they are.
        /// </summary>
        private void DataGrid2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataGrid2.SelectedItem != null)
            {
                window1.text.Text = "未设置";
                window1.type.IsChecked = false;
                window1.Code = "";
                window1.ClearImage();
                window2.text.Text = "未设置";
                window2.type.IsChecked = false;
                window2.Code = "";
                window2.ClearImage();
                window3.text.Text = "未设置";
                window3.type.IsChecked = false;
                window3.Code = "";
                window3.ClearImage();
                window4.text.Text = "未设置";
                window4.type.IsChecked = false;
                window4.Code = "";
                window4.ClearImage();
                window5.text.Text = "未设置";
                window5.type.IsChecked = false;
                window5.Code = "";
                window5.ClearImage();
                window6.text.Text = "未设置";
                window6.type.IsChecked = false;
                window6.Code = "";
                window6.ClearImage();
                // "as" gives null for an item that is not a ProdectNum, and LoadImagesAsync then
                // does nothing.
                ProdectNum selectedProdectNum = dataGrid2.SelectedItem as ProdectNum;


                // The call is not awaited. It returns at its first await, so the UI thread stays
                // free while the files are read.
                LoadImagesAsync(selectedProdectNum);
            }
        }
        /// <summary>
        /// Starts one LoadImageAsync per image of the product, up to six, pairing image i with tile
        /// i+1 and flag Mark[i]. WhenAll waits for all of the loads, which run concurrently.
        /// ElementAtOrDefault returns false when Mark is shorter than Products, so an image without
        /// a stored flag shows unchecked. For example, a product with 4 paths and Mark [true] fills
        /// tiles 1–4, checks only tile 1, and leaves tiles 5 and 6 cleared.
        /// </summary>
        private async void LoadImagesAsync(ProdectNum selectedProdectNum)
        {

            if (selectedProdectNum != null)
            {
                string selectedID = selectedProdectNum.ID;
                var images = producenums[selectedID].Products;
                var marks = producenums[selectedID].Mark;

                var loadTasks = new List<Task>();

                if (images.Count > 0 && window1 != null) loadTasks.Add(LoadImageAsync(window1, images.ElementAtOrDefault(0), selectedID, marks.ElementAtOrDefault(0)));
                if (images.Count > 1 && window2 != null) loadTasks.Add(LoadImageAsync(window2, images.ElementAtOrDefault(1), selectedID, marks.ElementAtOrDefault(1)));
                if (images.Count > 2 && window3 != null) loadTasks.Add(LoadImageAsync(window3, images.ElementAtOrDefault(2), selectedID, marks.ElementAtOrDefault(2)));
                if (images.Count > 3 && window4 != null) loadTasks.Add(LoadImageAsync(window4, images.ElementAtOrDefault(3), selectedID, marks.ElementAtOrDefault(3)));
                if (images.Count > 4 && window5 != null) loadTasks.Add(LoadImageAsync(window5, images.ElementAtOrDefault(4), selectedID, marks.ElementAtOrDefault(4)));
                if (images.Count > 5 && window6 != null) loadTasks.Add(LoadImageAsync(window6, images.ElementAtOrDefault(5), selectedID, marks.ElementAtOrDefault(5)));
                await Task.WhenAll(loadTasks);

            }


        }
        /// <summary>
        /// Reads the file with OpenCV on a thread-pool thread so decoding does not block the UI. It
        /// then runs the tile updates through the window's Dispatcher, because WPF controls may
        /// only be touched on their own thread. Any exception from reading or displaying is
        /// reported in a message box, also through the Dispatcher.
        /// </summary>
        private async Task LoadImageAsync(ImageWindow window, string imagePath,string Code , bool IsMark)
        {
            try
            {
                Mat image = await Task.Run(() => Cv2.ImRead(imagePath, ImreadModes.Color));
                Dispatcher.Invoke(() =>
                {
                    window.DispImage(image);
                    // The Code and flag are set only after the image is shown. Until then the tile
                    // keeps the empty Code from the reset, so clicks on it are ignored.
                    window.text.Text = imagePath;
                    window.Code = Code;
                    window.type.IsChecked = IsMark;
                });
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(() => MessageBox.Show(ex.Message));
            }
        }



        // Event to filter product IDs based on user input



        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectText.Text == "")
            {
                dataGrid2.ItemsSource = selectedIDs;
            }
            else
            {
                var filteredProducts = selectedIDs.Where(fp => fp.ID.Contains(SelectText.Text)).ToList();
                if (filteredProducts.Any())
                {
                    dataGrid2.ItemsSource = filteredProducts;
                    dataGrid2.SelectedItem = filteredProducts.First();
                    dataGrid2.ScrollIntoView(filteredProducts.First());
                    IDCount.Content = "产品个数:  " + filteredProducts.Count.ToString();
                }
                else
                {
                    dataGrid2.ItemsSource = null;
                    IDCount.Content = "产品个数:  " + 0.ToString();
                }

            }
        }

        /// <summary>
        /// Up and Down move the selection in dataGrid2, clamped to the first and last rows. Marking
        /// the event handled stops other controls from also acting on the key. With no selection
        /// (SelectedIndex −1), Down selects row 0 and Up does nothing.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Items reflects the current ItemsSource, so after any filter the keys move within the
            // filtered rows only.
            if (dataGrid2 == null || dataGrid2.Items.Count == 0) return;

            int currentIndex = dataGrid2.SelectedIndex;

            if (e.Key == Key.Down)
            {
                if (currentIndex < dataGrid2.Items.Count - 1)
                {
                    dataGrid2.SelectedIndex = currentIndex + 1;
                    dataGrid2.ScrollIntoView(dataGrid2.SelectedItem);
                }
                e.Handled = true; // 阻止其他控件处理相同的按键事件
            }
            else if (e.Key == Key.Up)
            {
                if (currentIndex > 0)
                {
                    dataGrid2.SelectedIndex = currentIndex - 1;
                    dataGrid2.ScrollIntoView(dataGrid2.SelectedItem);
                }
                e.Handled = true; // 阻止其他控件处理相同的按键事件
            }
        }

        /// <summary>
        /// One handler serves three menu entries, told apart by header text. These string
        /// comparisons must match the menu headers exactly, or no branch runs.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {

            var menuItem = sender as MenuItem;
            if (menuItem.Header.ToString() == "显示完整数据")
            {

                dataGrid2.ItemsSource = selectedIDs;
                IDCount.Content = "产品个数:  " + selectedIDs.Count.ToString();
            }
            else if (menuItem.Header.ToString() == "显示标记数据")
            {
                // Builds a new list of products with at least one true flag, in the order the
                // dictionary enumerates them. Index is counted before each add, so the rows are
                // numbered 1, 2, 3 and so on. These rows are new ProdectNum objects, separate from
                // those in selectedIDs.
                ObservableCollection<ProdectNum> MarkData = new ObservableCollection<ProdectNum>();
                foreach (var producenum in producenums)
                {
                    if (producenum.Value.Mark.Any(fp => fp))
                    {
                        MarkData.Add(new ProdectNum()
                        {
                            ID = producenum.Key,
                            Index = MarkData.Count() + 1,

                            Time = producenum.Value.CreateTime


                        });
                    }
                }
                dataGrid2.ItemsSource = MarkData;
                IDCount.Content = "产品个数:  " + MarkData.Count.ToString();


            }
            else if (menuItem.Header.ToString() == "保存标记图片")
            {

                // 将标记图片复制到所选目录
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "PNG Image|*.png|JPEG Image|*.jpg|Bitmap Image|*.bmp",
                    AddExtension = true
                };

                // Only the folder of the chosen file name is used. The typed name and the format
                // filter are ignored, and each flagged image keeps its own file name.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string savePath = Path.GetDirectoryName(saveFileDialog.FileName);

                    try
                    {

                        foreach (var producenum in producenums)
                        {
                            if (producenum.Value.Mark.Any(fp => fp))


                            {
                                // Returns the path at each index whose flag is true. The copy
                                // below passes overwrite true, so a file with the same name in the
                                // target folder is replaced.
                                List<string> pathsToCopy = producenum.Value.GetAllTrueMarkProducts();
                                // 循环遍历并复制文件
                                foreach (var path in pathsToCopy)
                                {
                                    if (!string.IsNullOrWhiteSpace(path))
                                    {
                                        // The try block wraps all of the loops. The first
                                        // exception ends the whole copy, and files copied before
                                        // it stay in place.
                                        File.Copy(path, Path.Combine(savePath, Path.GetFileName(path)), true);

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("保存图像时发生错误: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Lists products that have at least as many image paths as the number in SameNum. For
        /// example, with 3 a product with paths [a,b,c] is listed and one with [a,b] is not. A
        /// value of 0 or less lists every product. Non-numeric input makes int.Parse throw; the
        /// grid is left unchanged and the full exception text is shown.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                int num = int.Parse(SameNum.Text);
                ObservableCollection<ProdectNum> CountData = new ObservableCollection<ProdectNum>();
                foreach (var producenum in producenums)
                {
                    if (producenum.Value.Products.Count >= num)
                    {
                        CountData.Add(new ProdectNum()
                        {
                            ID = producenum.Key,
                            Index = CountData.Count() + 1,

                            Time = producenum.Value.CreateTime


                        });
                    }
                }
                dataGrid2.ItemsSource = CountData;
                IDCount.Content = "产品个数:  " + CountData.Count.ToString();



            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
            }

        }




        /// <summary>
        /// Keeps products from the full selectedIDs whose Time falls in the inclusive range between
        /// the two text boxes. All three values are parsed with the exact pattern yyyy-MM-dd-HH:mm
        /// in the invariant culture, so a space instead of the dash between day and hour fails to
        /// parse.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {

            string startTimeStr = timestart.Text; // 起始时间
            string endTimeStr = timeend.Text; // 结束时间

            // 解析日期时间字符串
            string format = "yyyy-MM-dd-HH:mm";
            System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.InvariantCulture;

            DateTime startTime, endTime;
            // If either bound fails to parse, the else branch empties the grid and shows a count
            // of 0. A start later than the end parses fine but matches nothing.
            if (DateTime.TryParseExact(startTimeStr, format, provider, System.Globalization.DateTimeStyles.None, out startTime) &&
                DateTime.TryParseExact(endTimeStr, format, provider, System.Globalization.DateTimeStyles.None, out endTime))
            {
                var filteredProducts = selectedIDs.Where(product => 
                {
                    DateTime productTime;
                    if (DateTime.TryParseExact(product.Time, format, provider, System.Globalization.DateTimeStyles.None, out productTime))
                    {
                        return productTime >= startTime && productTime <= endTime;
                    }
                    // A product whose Time does not fit the pattern is dropped from the result
                    // rather than raising an error.
                    return false; // 如果产品的时间无法解析，则跳过
                }).ToList();

                dataGrid2.ItemsSource = filteredProducts;
                IDCount.Content = "产品个数:  " + filteredProducts.Count.ToString();
            }
            else
            {
                dataGrid2.ItemsSource = null;
                IDCount.Content = "产品个数:  " + 0.ToString();
            }

        }

    }

    /// <summary>
    /// One row of dataGrid2. Index is the 1-based position given when a filtered list is built, ID
    /// is the producenums key, and Time is text that the time filter parses as yyyy-MM-dd-HH:mm.
    /// </summary>
    public class ProdectNum
    {
        public int Index { get; set; }
        public string ID { get; set; }

        public string Time { get; set; }


    }

    /// <summary>
    /// Per-product data. Products holds image paths, and Mark holds the flag for the image at the
    /// same index. Tiles read flag i for image i, and their checkbox writes it back.
    /// </summary>
    public class Product
    {
        public List<string> Products { get; set; } =  new List<string>();
        /// <summary>
        /// A new product starts with one false flag, so Any() on it is false. LoadImagesAsync
        /// treats images beyond the flags as unflagged.
        /// </summary>
        public List<bool> Mark { get; set; } = new List<bool> { false };

        public string CreateTime { get; set; }

        /// <summary>
        /// Pairs each flag with its index and returns the path at each true index, in flag order.
        /// For example, Mark [false,true,true] with Products [p0,p1,p2] gives [p1,p2]. Products
        /// must be at least as long as the highest true index plus one.
        /// </summary>
        public List<string> GetAllTrueMarkProducts()
        {
            return Mark.Select((value, index) => new { value, index })
                      .Where(x => x.value)
                      .Select(x => Products[x.index])
                      .ToList();
        }
    }

}

/*
 * Turns a folder's image files into product entries keyed by ID. Callers pass the same dictionary
 * and ID list for every folder, so repeated calls merge into them. Files are sorted by full path
 * before grouping. A new ID therefore takes its time from its alphabetically first image in the
 * first folder that contains it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Statistica
{
    // 用户选择的一个图像文件夹
    public class FolderPath
    {
        public string Path { get; set; }

        // 将文件夹中的图片按产品ID载入：ID 为文件名（不含扩展名）第一个 '_' 之前的部分
        public void LoadProducts(Dictionary<string, Product> producenums, ObservableCollection<ProdectNum> selectedIDs)
        {
            // Extensions are lower-cased before the lookup, so ".JPG" or ".Png" also match.
            string[] types = { ".png", ".jpg", ".bmp" };
            foreach (string file in Directory.GetFiles(Path).Where(f => types.Contains(System.IO.Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f))
            {
                // Example: "P01_2" gives "P01", and "P02" has no underscore so it stays "P02".
                string id = System.IO.Path.GetFileNameWithoutExtension(file).Split('_')[0];
                if (!producenums.TryGetValue(id, out Product product))
                {
                    // The timestamp is taken only once, from the first file seen for the ID, and
                    // formatted to minutes with the invariant culture.
                    product = producenums[id] = new Product { CreateTime = File.GetLastWriteTime(file).ToString("yyyy-MM-dd-HH:mm", CultureInfo.InvariantCulture) };
                    // Index is 1-based and continues across calls because it is derived from the
                    // list's current count.
                    selectedIDs.Add(new ProdectNum { Index = selectedIDs.Count + 1, ID = id, Time = product.CreateTime });
                }
                else
                {
                    product.Mark.Add(false); // Mark 每张图片一项，第一项已在 Product 中
                }
                // The path is appended in both branches, in sorted order, keeping positions
                // aligned with Mark.
                product.Products.Add(file);
            }
        }
    }
}

/*
 * Checks that loading two folders one after the other into the same dictionary and ID list merges
 * their images by the ID before the first underscore. Non-image files are skipped, and extensions
 * match regardless of case. P01 is created from the first folder and gains the second folder's
 * image, while P02 is new. Index numbering carries on across the two calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using Xunit;

namespace Statistica.Tests
{
    public class FolderPathTests
    {
        // 开始检查：两个文件夹的图片按产品ID载入
        [Fact]
        public void LoadProducts_GroupsImagesOfTwoFoldersByID()
        {
            string first = Directory.CreateTempSubdirectory().FullName;
            string second = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(first, "P01_1.png"), "");
            File.WriteAllText(Path.Combine(first, "notes.txt"), "");
            File.WriteAllText(Path.Combine(second, "P01_2.JPG"), "");
            // With no underscore in the name, the whole name "P02" becomes the ID.
            File.WriteAllText(Path.Combine(second, "P02.bmp"), "");
            var producenums = new Dictionary<string, Product>();
            var selectedIDs = new ObservableCollection<ProdectNum>();

            new FolderPath { Path = first }.LoadProducts(producenums, selectedIDs);
            new FolderPath { Path = second }.LoadProducts(producenums, selectedIDs);

            // notes.txt is filtered out, so only two IDs appear.
            Assert.Equal(new[] { "P01", "P02" }, new[] { selectedIDs[0].ID, selectedIDs[1].ID });
            // Index comes from the list's count at insertion, so the second folder's new ID gets 2
            // rather than restarting at 1.
            Assert.Equal(new[] { 1, 2 }, new[] { selectedIDs[0].Index, selectedIDs[1].Index });
            Assert.Equal(2, producenums.Count);
            Assert.Equal(new[] { Path.Combine(first, "P01_1.png"), Path.Combine(second, "P01_2.JPG") }, producenums["P01"].Products);
            // The test expects one Mark entry per image of P01.
            Assert.Equal(2, producenums["P01"].Mark.Count);
            // Time is the file's last write time cut to minutes.
            Assert.True(DateTime.TryParseExact(selectedIDs[1].Time, "yyyy-MM-dd-HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out _));
            Directory.Delete(first, true);
            Directory.Delete(second, true);
        }
    }
}

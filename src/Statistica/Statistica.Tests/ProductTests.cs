/*
 * Verifies that GetAllTrueMarkProducts pairs Products with Mark by position and returns only the
 * paths whose flag is true.
 */
using System.Collections.Generic;
using Xunit;

namespace Statistica.Tests
{
    public class ProductTests
    {
        // 保存标记图片：只取被标记的图片路径
        [Fact]
        public void GetAllTrueMarkProducts_GivesOnlyMarkedPaths()
        {
            var product = new Product();
            product.Products.AddRange(new[] { "a.png", "b.png", "c.png" });
            product.Mark = new List<bool> { false, true, false };

            Assert.Equal(new[] { "b.png" }, product.GetAllTrueMarkProducts());
        }
    }
}

/*
 * Checks how Order_Product turns per-quadrant tooth text into counts, Num and Total. A 'u' marker
 * in display text sets a count and Num sums the counts. When the counts are zero or null, Num
 * falls back to counting position digits. Total is Num times Price.
 */
using DentistRepository.Model;
using Xunit;

namespace DentistRepository.Tests
{
    public class OrderProductTests
    {
        [Fact]
        public void NumComesFromTheCountsOrElseThePositions()
        {
            var product = new Order_Product { Price = 50 };
            product.Pos1DisplayText = "U12";
            product.Pos2DisplayText = "3";
            Assert.Equal(new object[] { "12", 1, 1, 50m }, new object[] { product.Pos1, product.Up1, product.Num, product.Total });
            product.Pos4DisplayText = "uu45";
            // Up1 stays 1 and "uu" sets Down2 to 2, so Num is 1+2=3 and Total is 3*50=150. Display
            // text comes back lowercased.
            Assert.Equal(new object[] { "45", 2, 3, 150m }, new object[] { product.Pos4, product.Down2, product.Num, product.Total });
            Assert.Equal(new[] { "u12", "3", "", "uu45" }, new[] { product.Pos1DisplayText, product.Pos2DisplayText, product.Pos3DisplayText, product.Pos4DisplayText });
            product.Pos3DisplayText = "6uu";
            Assert.Equal("6uu", product.Pos3DisplayText);

            // With every count cleared, Num counts the position digits 12, 3, 6 and 45, giving 6
            // and a Total of 300.
            product.Up1 = 0;
            product.Down1 = 0;
            product.Down2 = 0;
            Assert.Equal(6, product.Num);
            Assert.Equal(300m, product.Total);
            product.Price = null;
            Assert.Equal(0m, product.Total);
        }

        [Fact]
        public void ANullCountIsNoMarker()
        {
            // A null Up1 still takes the fallback, so the two digits of Pos1 give Num 2 and Total
            // 200.
            var product = new Order_Product { Price = 100, Up1 = null, Pos1 = "12" };
            Assert.Equal(2, product.Num);
            Assert.Equal(200m, product.Total);
        }
    }
}

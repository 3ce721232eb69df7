using DentistRepository.Model;
using Xunit;

namespace DentistRepository.Tests
{
    public class OrderProductTests
    {
        [Fact]
        public void ANullCountIsNoMarker()
        {
            var product = new Order_Product { Price = 100, Up1 = null, Pos1 = "12" };
            Assert.Equal(2, product.Num);
            Assert.Equal(200m, product.Total);
        }
    }
}

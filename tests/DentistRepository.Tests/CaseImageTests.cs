using DentistRepository.Model;
using Xunit;

namespace DentistRepository.Tests
{
    public class CaseImageTests
    {
        [Fact]
        public void ATeethSetTwiceIsClearedOnce()
        {
            var image = new CaseImage();
            image.TP13 = true;
            image.TP13 = true;
            image.TP11 = true;
            image.TP13 = false;
            Assert.Equal("1", image.Pos1);
            Assert.False(image.TP13);
        }
    }
}

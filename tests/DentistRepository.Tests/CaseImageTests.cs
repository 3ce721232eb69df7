/*
 * Checks how CaseImage's TP tooth flags build the four Pos strings: setting and clearing flags
 * adds or removes digits, and a change marks the image as updated. The tests also check that
 * ShootingDate formats InputDate's date and stays empty when no date is set.
 */
using DentistRepository.Model;
using System;
using Xunit;

namespace DentistRepository.Tests
{
    public class CaseImageTests
    {
        [Fact]
        public void ToothFlagsFillTheirQuadrantSorted()
        {
            var image = new CaseImage { InputDate = new DateTime(2026, 3, 5, 14, 30, 0) };
            Assert.False(image.IsUpdate);
            image.TP17 = true;
            image.TP13 = true;
            image.TP21 = true;
            image.TP35 = true;
            image.TP48 = true;
            image.TP48 = false;
            // The first digit of each TP number picks the Pos string and the second digit is added
            // in sorted order. So 17 and 13 give Pos1 "37", 21 gives Pos2 "1" and 35 gives Pos3
            // "5", while 48 set and then cleared leaves Pos4 empty.
            Assert.Equal(new[] { "37", "1", "5", "" }, new[] { image.Pos1, image.Pos2, image.Pos3, image.Pos4 });
            Assert.True(image.TP13 && image.TP21 && !image.TP11 && !image.TP48);
            Assert.True(image.IsUpdate);
            Assert.Equal(new DateTime(2026, 3, 5).ToString("yyyy-MM-dd"), image.ShootingDate);
            Assert.Equal("", new CaseImage().ShootingDate);
        }

        [Fact]
        public void ATeethSetTwiceIsClearedOnce()
        {
            var image = new CaseImage();
            image.TP13 = true;
            image.TP11 = true;
            // Setting TP13 a second time must not add another 3, so Pos1 stays "13" and one clear
            // is enough to leave "1".
            image.TP13 = true;
            Assert.Equal("13", image.Pos1);
            Assert.True(image.TP13);
            image.TP13 = false;
            Assert.Equal("1", image.Pos1);
            Assert.False(image.TP13);
        }
    }
}

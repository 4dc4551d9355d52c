/*
 * Tests the CommonLibrary helpers one behaviour per test: a serializer round trip, exponent-free
 * number text, sortable time text, UTF-8 writing to a stream, and two rounding extensions on
 * double.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonLibrary;
using Xunit;

namespace Tests
{
    public class CommonLibraryTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public List<double> Values { get; set; }
        }

        [Fact]
        public void SerializerAndDeserializeRoundTrip()
        {
            // The tiny -2e-12 entry checks that a value near the precision limit survives the text
            // round trip, because the list comparison on the next lines is exact.
            var sample = new Sample { Name = "GammaCurrent", Values = new List<double> { 1.5, -2e-12 } };

            Sample back = Serializers.Deserialize<Sample>(Serializers.Serializer(sample));

            Assert.Equal("GammaCurrent", back.Name);
            Assert.Equal(new List<double> { 1.5, -2e-12 }, back.Values);
        }

        [Fact]
        public void FormatWithFloatingDPNeverUsesAnExponent()
        {
            // Default formatting would print an exponent here; the expected text spells out all
            // fourteen decimal places, with eleven zeros before the 125.
            Assert.Equal("-0.00000000000125", (-1.25e-12).FormatWithFloatingDP());
            Assert.Equal("12.5", 12.5.FormatWithFloatingDP());
        }

        [Fact]
        public void SqlTimeIsSortableText()
        {
            Assert.Equal("2026-03-04 05:06:07", new DateTime(2026, 3, 4, 5, 6, 7).SqlTime());
        }

        [Fact]
        public void WriteStringWritesUtf8Text()
        {
            var stream = new MemoryStream();

            stream.WriteString("Time,Value\n");

            Assert.Equal("Time,Value\n", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void RoundGoesToTheNearestMultipleOfTheStep()
        {
            // 2.37 is 11.85 steps of 0.2; the nearest whole step is 12, giving 2.4, and the
            // precision of 12 digits absorbs the rounding error of the multiply.
            Assert.Equal(2.4, 2.37.Round(0.2), 12);
            Assert.Equal(0.123, 0.12345.Round(0.001), 12);
        }

        [Fact]
        public void RoundToDecadeGivesThePowerOfTenAtOrAbove()
        {
            Assert.Equal(100.0, 73.0.RoundToDecade(), 12);
            Assert.Equal(100.0, 100.0.RoundToDecade(), 12);
            Assert.Equal(0.01, 0.004.RoundToDecade(), 12);
            // Zero is compared exactly, so the helper has to hand back zero itself rather than a
            // small power of ten.
            Assert.Equal(0.0, 0.0.RoundToDecade());
        }
    }
}

/*
 * Checks that every public static string of the General resources has a value and that
 * GeneralHeper.LastTimeStamp pads its fields.
 */
using System;
using System.Linq;
using System.Reflection;
using Dalnonia.SICom.Infrastructure.Resources;
using Xunit;

namespace Infrastructure.Tests
{
    public class GeneralTests
    {
        [Fact]
        public void EveryGeneralKeyHasAValue()
        {
            string[] missing = typeof(General).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string) && p.GetValue(null) == null)
                .Select(p => p.Name).ToArray();
            Assert.Empty(missing);
        }

        [Fact]
        public void LastTimeStampPadsEachField()
        {
            // 9, 5 and 7 get two digits and 42 ms gets three: 09:05:07.042.
            Assert.Equal("09:05:07.042", GeneralHeper.LastTimeStamp(new DateTime(2020, 1, 1, 9, 5, 7, 42)));
        }
    }
}

/*
 * Checks that AppConfig.ForwardSecond reads 7 from the test project's settings.
 */
using Xunit;
using ZALTELIO.Utilities;

namespace ZALTELIO.Tests
{
    public class SettingTests
    {
        [Fact]
        public void AppConfigReadsAppSettings()
        {
            Assert.Equal(7, AppConfig.ForwardSecond);
        }
    }
}

using Xunit;

namespace WashGUI.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs()
        {
            Assert.True(true);
        }
    }
}

using Xunit;

namespace Privobex.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() => Assert.True(true);
    }
}

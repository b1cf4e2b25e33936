using MITALOR.Contracts;
using MITALOR.Services;
using Xunit;

namespace MITALOR.Tests
{
    public class PlusTests
    {
        [Fact]
        public void PlusModuleStaysLockedAndOffForEveryPassword()
        {
            IPlusService plus = ApplicationServices.getService<IPlusService>();

            Assert.False(plus.WillUnlock("PLUS"));
            Assert.False(plus.CheckPasswort(""));
            plus.Enabled = true;

            Assert.False(plus.IsUnlock);
            Assert.False(plus.Enabled);
        }
    }
}

using Xunit;
public class SmokeTests
{
    [Fact]
    public void StrToBool() { Assert.True(dbHelper.Common.strToBool("T")); }
}

/*
 * Checks number display: 99999.7 shows as 99999, and 2.5e9 as 2500M.
 */
using Xunit;

public class RulesTests
{
    [Fact]
    public void ConvertDisplayKeepsThreeDigitsBeforeTheLargestSuffix()
    {
        Assert.Equal("99999", ConvertToDisplay.ConvertDisplay(99999.7));
        Assert.Equal("2500M", ConvertToDisplay.ConvertDisplay(2.5e9));
    }
}

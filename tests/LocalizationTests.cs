using Xunit;

// LoadTranslations reads its file through AppConfig (paths, Left/Right, colon), which cannot load
// under Mono, so these tests use the lookups with no language file read.
public class LocalizationTests
{
    [Fact]
    public void MissingIdGivesItsNumberAsText()
    {
        Assert.Equal("4279", LocalizationHelper.GetString(4279));
    }

    [Fact]
    public void ResultNamesMatchWhateverTheirCase()
    {
        Assert.Equal("20028", LocalizationHelper.ResolveLanguageId("resultsAgain"));
        Assert.Equal("20030", LocalizationHelper.ResolveLanguageId("RESULTSPRINTSINGLE"));
        Assert.Equal("20029", LocalizationHelper.ResolveLanguageId("Results"));
        Assert.Equal("20026", LocalizationHelper.ResolveLanguageId("resultsLater"));
    }
}

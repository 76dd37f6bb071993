using System.IO;
using Xunit;

// ValidateWorkingFolder goes on to AppConfig.CanWriteToFolder, which cannot load under Mono; its
// rule is IsValidPath on the full folder path that InitializeFolders gives SetWorkingFolder.
public class StatusManagerTests
{
    [Fact]
    public void TheWorkingFolderIsJudgedByItsOwnName()
    {
        Assert.True(StatusManager.IsValidPath(Path.Combine(Path.GetTempPath(), "booth", "spool_1")));
        Assert.False(StatusManager.IsValidPath(Path.Combine(Path.GetTempPath(), "booth", "spool 1")));
    }
}

using System;
using System.IO;
using System.Linq;
using Xunit;

public class MissingFileValidatorTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "mfv-" + Guid.NewGuid().ToString("N"));

    private string Folder(string name, params string[][] fileGroups)
    {
        string folder = Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        foreach (string[] group in fileGroups)
            foreach (string file in group)
                File.WriteAllText(Path.Combine(folder, file), string.Empty);
        return folder;
    }

    public void Dispose() => Directory.Delete(root, true);

    [Fact]
    public void CollectMissing_FindsNothingInACompleteLayout()
    {
        string plugins = Folder("plugins", MissingFileValidator.RequiredFilesPrimary, MissingFileValidator.RequiredFilesExtra, MissingFileValidator.RequiredFilesCommon, new[] { "avformat.dll" });
        string media = Folder("media", MissingFileValidator.RequiredFilesOptional);
        string effect = Path.Combine(Folder("effects", MissingFileValidator.RequiredFilesRoot, new[] { "effect.ax" }), "effect.ax");

        Assert.Empty(MissingFileValidator.CollectMissing(true, false, plugins, media, effect, "avformat.dll"));
    }

    [Fact]
    public void CollectMissing_ListsEveryMissingPathAndSkipsTheGroupsNotAskedFor()
    {
        string[] primary = MissingFileValidator.RequiredFilesPrimary;
        // One primary file missing; the optional (full) and extra (from false) groups are not checked.
        string plugins = Folder("plugins", primary.Skip(1).ToArray(), MissingFileValidator.RequiredFilesCommon);
        string media = Folder("media");
        string effects = Folder("effects", MissingFileValidator.RequiredFilesRoot);
        string effect = Path.Combine(effects, "effect.ax");

        // A relative avformat path is looked up in the plugin folder but reported as given.
        Assert.Equal(new[] { Path.Combine(plugins, primary[0]), effect, "avformat.dll" },
            MissingFileValidator.CollectMissing(false, true, plugins, media, effect, "avformat.dll"));
    }

    [Fact]
    public void EnsureFilesPresent_ThrowsOneMessageListingTheMissingFiles()
    {
        string effect = Path.Combine(Folder("effects"), "effect.ax");

        Exception e = Assert.Throws<Exception>(() => MissingFileValidator.EnsureFilesPresent(null, null, null, false, effect));
        Assert.Contains(effect, e.Message);
        Assert.Contains(Path.Combine(Path.GetDirectoryName(typeof(MissingFileValidator).Assembly.Location), MissingFileValidator.RequiredFilesPrimary[0]), e.Message);
    }
}

/// <summary>
/// The program's hidden strings. Their texts are not part of the source, so each lookup returns its
/// key as text, as LocalizationHelper.GetString does for a missing id.
/// </summary>
public static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString();
    }

    public static string Lookup(int id) => Get(id);
    public static string GetString(int id) => Get(id);
    public static string GetText(int id) => Get(id);
}

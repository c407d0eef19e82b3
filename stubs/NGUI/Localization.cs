// Stand-in for NGUI (Localization): no language is loaded, so a key localizes to itself, as in NGUI.
public static class Localization
{
    public static string Localize(string key)
    {
        return key;
    }
}

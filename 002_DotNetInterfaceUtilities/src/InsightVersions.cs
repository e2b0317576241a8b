namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// The versions file on the update server
    /// </summary>
    public static class InsightVersions
    {
        public const string FILENAME = "InsightVersions.txt";
    }
}

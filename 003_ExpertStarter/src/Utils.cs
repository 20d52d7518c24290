namespace ExpertSystem
{
    /// <summary>
    /// The rules engine's data root: rules.txt lies in it.
    /// </summary>
    public static class Utils
    {
        public static string Addr;
    }
}

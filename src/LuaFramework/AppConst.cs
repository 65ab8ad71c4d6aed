namespace LuaFramework
{
    /// <summary>
    /// Build switches read by the loaders.
    /// </summary>
    public class AppConst
    {
        /// <summary>
        /// Loads from the local asset folders; the only loading there is, so it is on.
        /// </summary>
        public static bool IsUseLocalResource = true;
    }
}

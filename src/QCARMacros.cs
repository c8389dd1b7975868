/// <summary>
/// Macros for platform based library import.
/// </summary>
struct QCARMacros
{
    /// <summary>
    /// Library name for the native imports; it must match the name of the built plugin.
    /// </summary>
    public const string PLATFORM_DLL = "QCARWrapper";
}

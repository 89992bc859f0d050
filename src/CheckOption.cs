/*
 * Declares three check options, named for removing spaces, trimming and removing case.
 */
namespace EasyTest
{
    public enum CheckOption
    {
        RemoveSpaces,
        Trim,
        RemoveCase
    }
}

/*
 * Lists mail inspector kinds; Unknown is zero, the enum's default value.
 */
namespace ObroVik.XL
{
    internal enum OBDELIXOlMailInspectorType
    {
        Unknown = 0,
        Standard = 1,
        WordEditor = 2
    }
}

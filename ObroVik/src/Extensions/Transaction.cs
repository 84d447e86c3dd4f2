/*
 * Transaction kinds numbered from zero: ANY is 0, RefreshInspectorTab is 1 and HookTransaction is
 * 2.
 */
namespace ObroVik.Extensions
{
  internal enum Transaction{ANY, RefreshInspectorTab, HookTransaction}
}

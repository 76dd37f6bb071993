/*
 * Small contracts for screen items: a provider hands out one, items report readiness, expose a tag
 * and refresh, and resettable objects reset.
 */
using System.Windows.Controls;

interface IItemProvider
{
    IScreenItem GetItem();
}
interface IResettable
{
    void Reset();
}
interface IScreenItem
{
    bool IsReady();
    object GetTag();
    void Refresh();
}

/*
 * Empty abstract base type with no members in the filters namespace.
 */
using System.Windows.Controls;

namespace Demoapp.Filters
{
    public abstract class Filter
    {
    }
}

// Stands in for the maker's support library: a completed task to return from methods with nothing to await.
using System.Threading.Tasks;

namespace Privobex
{
    public static partial class PrivobexLib
    {
        public static Task NullTask { get; } = Task.FromResult<object>(null);
    }
}

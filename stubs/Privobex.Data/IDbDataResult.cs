// Stand-in for the maker's Privobex.Data.IDbDataResult: the open reader of a procedure's result sets.
using System;
using System.Data.Common;

namespace Privobex.Data
{
    public interface IDbDataResult : IDisposable
    {
        /// <summary>The reader over the procedure's result sets; <see cref="DbDataReader.NextResult"/> moves to the next set.</summary>
        DbDataReader Reader { get; }
    }
}

// Stand-in for the maker's Privobex.Data.DataDomain<T>: the base of a class that lists the codes of a data domain as constants.
namespace Privobex.Data
{
    public abstract class DataDomain<TDomain> where TDomain : DataDomain<TDomain>
    {
        protected DataDomain()
        {
        }
    }
}

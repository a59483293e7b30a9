namespace Privobex.Otter.Extensibility.Credentials
{
    /// <summary>
    /// An object that names a resource credential (as Type::Name or Name) to take values from.
    /// </summary>
    public interface IHasCredentials
    {
        string CredentialName { get; set; }
    }

    /// <summary>
    /// An object that names a resource credential of type <typeparamref name="TCredential"/>.
    /// </summary>
    public interface IHasCredentials<TCredential> : IHasCredentials
        where TCredential : ResourceCredentials, new()
    {
    }

    /// <summary>
    /// Credentials for the API of another of the maker's products.
    /// </summary>
    public interface IPrivobexProductCredentials
    {
    }
}

/*
 * Exposes optional job, server, environment and server role ids, each of which may be null.
 */
namespace Privobex.Otter
{
    public interface IOtterContext
    {
        int? JobId { get; }
        int? ServerId { get; }
        int? EnvironmentId { get; }
        int? ServerRoleId { get; }
    }
}

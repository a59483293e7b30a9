using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Privobex.ExecutionEngine;
using Privobex.Otter.Extensibility.Agents;
using Privobex.Otter.Extensibility.Configurations;

namespace Privobex.Otter.Extensibility.Operations
{
    /// <summary>
    /// The context in which the plan executer runs an operation: the agent of the target server and the run's settings.
    /// </summary>
    public interface IOperationExecutionContext
    {
        OtterAgent Agent { get; }
        CancellationToken CancellationToken { get; }
        string WorkingDirectory { get; }
        bool Simulation { get; }
    }

    /// <summary>
    /// The context of an operation's remote part, which runs as a job on the agent itself.
    /// </summary>
    public interface IRemoteOperationExecutionContext
    {
        CancellationToken CancellationToken { get; }
        bool Simulation { get; }
        string WorkingDirectory { get; }
        string ResolvePath(string path);
    }

    public interface IExecutingOperation
    {
        Task ExecuteAsync(IOperationExecutionContext context);
    }

    public interface ICollectingOperation
    {
        Task<PersistedConfiguration> CollectAsync(IOperationExecutionContext context);
    }

    public interface IComparingOperation
    {
        ComparisonResult Compare(PersistedConfiguration other);
    }

    /// <summary>
    /// Marks an operation whose script arguments configure a template of type <typeparamref name="TTemplate"/>.
    /// </summary>
    public interface ITemplateContainer<TTemplate>
    {
    }

    /// <summary>
    /// The arguments of an operation's statement, by property name.
    /// </summary>
    public interface IOperationConfiguration
    {
        OperationConfigurationValue this[string propertyName] { get; }
        string DefaultArgument { get; }
        IReadOnlyDictionary<string, string> NamedArguments { get; }
        IReadOnlyDictionary<string, RuntimeVariableName> OutArguments { get; }
    }

    public enum ExecutionPolicy
    {
        ExecuteOnChange,
        AlwaysExecute
    }
}

namespace Privobex.Otter.Extensibility.RaftRepositories
{
    /// <summary>
    /// The kinds of raft items; each value is its code in Domains.RaftItemTypeCode.
    /// </summary>
    public enum RaftItemType
    {
        ServerConfigurationPlan = 'V',
        RoleConfigurationPlan = 'R',
        OrchestrationPlan = 'O',
        TemplatePlan = 'T',
        Script = 'S',
        File = 'F',
        TextTemplate = 'M'
    }
}

/*
 * Defines fixed sets of short string codes, one abstract class per domain, each code exposed as a
 * static readonly field whose name gives its meaning. The classes have non-public constructors, so
 * they are never instantiated, and code compares stored strings against these fields. Letters
 * repeat across domains ("C" appears in several), so a code has meaning only together with its
 * domain. Within each domain every value is distinct.
 */
namespace Privobex.Otter.Data
{
    namespace Domains
    {
        /// <summary>
        /// A private constructor on an abstract class means no type declared outside this class can
        /// derive from it. The same holds for the other domains here with private constructors.
        /// </summary>
        public abstract class ExecutionRunState : Privobex.Data.DataDomain<ExecutionRunState>
        {
            private ExecutionRunState() { }
            /// <summary>
            /// These fields are static readonly rather than const, so they cannot serve as switch
            /// case labels or attribute arguments; compare with equality instead.
            /// </summary>
            public static readonly string Pending = "P";
            public static readonly string Executing = "X";
            public static readonly string Completed = "C";
        }

        public abstract class ExecutionStatus : Privobex.Data.DataDomain<ExecutionStatus>
        {
            private ExecutionStatus() { }
            /// <summary>
            /// The stored code for Normal is "S", not "N", so compare against the field rather than
            /// a letter guessed from the name.
            /// </summary>
            public static readonly string Normal = "S";
            public static readonly string Warning = "W";
            public static readonly string Error = "E";
        }

        public abstract class ExecutionMode : Privobex.Data.DataDomain<ExecutionMode>
        {
            private ExecutionMode() { }
            /// <summary>
            /// CollectionOnly and CollectionAndExecution use the same codes, "C" and "E", as
            /// CollectOnly and CollectAndExecute in ServerRoutineExecutionType.
            /// </summary>
            public static readonly string CollectionOnly = "C";
            public static readonly string CollectionAndExecution = "E";
            public static readonly string ExecutionOnly = "X";
            public static readonly string Manual = "M"; // this is used only for "jobs" i.e. not routine executions
        }

        public abstract class ServerRoutineExecutionType : Privobex.Data.DataDomain<ServerRoutineExecutionType>
        {
            private ServerRoutineExecutionType() { }
            /// <summary>
            /// The Description attributes hold readable labels for each option, while the field
            /// names and stored codes stay as they are.
            /// </summary>
            [System.ComponentModel.Description("Report Only")]
            public static readonly string CollectOnly = "C";
            [System.ComponentModel.Description("Automatically Remediate")]
            public static readonly string CollectAndExecute = "E";
            [System.ComponentModel.Description("Do not Collect")]
            public static readonly string None = "N";
        }

        public abstract class ServerStatusCode : Privobex.Data.DataDomain<ServerStatusCode>
        {
            private ServerStatusCode() { }
            /// <summary>
            /// Each code here is exactly five characters long, unlike the single-letter codes of
            /// the other domains.
            /// </summary>
            public static readonly string Ready = "READY";
            public static readonly string Error = "ERROR";
            public static readonly string Updating = "UPDAT";
            public static readonly string Unknown = "UNKWN";
        }

        public abstract class VariableValueType : Privobex.Data.DataDomain<VariableValueType>
        {
            private VariableValueType() { }
            public static readonly string Scalar = "S";
            public static readonly string Vector = "V";
            public static readonly string Map = "M";
        }

        public abstract class ServerConfigurationStatus : Privobex.Data.DataDomain<ServerConfigurationStatus>
        {
            /// <summary>
            /// This constructor is protected, not private, so unlike most domains here, derived
            /// types may be declared outside this class.
            /// </summary>
            protected ServerConfigurationStatus() { }
            public static readonly string Current = "C";
            public static readonly string Drifted = "D";
            public static readonly string Unknown = "U";
        }
        
        public abstract class ServerConflatedStatus : Privobex.Data.DataDomain<ServerConflatedStatus>
        {
            protected ServerConflatedStatus() { }
            /// <summary>
            /// Reuses the C, D and U codes of ServerConfigurationStatus under the same names, and
            /// adds E for Error and X for Disabled.
            /// </summary>
            public static readonly string Current = "C";
            public static readonly string Drifted = "D";
            public static readonly string Error = "E";
            public static readonly string Disabled = "X";
            public static readonly string Unknown = "U";
        }

        public abstract class JobTypeCode : Privobex.Data.DataDomain<JobTypeCode>
        {
            private JobTypeCode() { }
            public static readonly string Orchestration = "O";
            public static readonly string Configuration = "C";
        }

        public abstract class JobTargetCode : Privobex.Data.DataDomain<JobTargetCode>
        {
            private JobTargetCode() { }
            public static readonly string Direct = "D";
            public static readonly string Indirect = "I";
        }

        public abstract class JobStateCode : Privobex.Data.DataDomain<JobStateCode>
        {
            private JobStateCode() { }
            public static readonly string Pending = "P";
            public static readonly string Running = "R";
            public static readonly string Completed = "C";
            public static readonly string Faulted = "F";
            public static readonly string Disabled = "D";
        }

        public abstract class RaftItemTypeCode : Privobex.Data.DataDomain<RaftItemTypeCode>
        {
            private RaftItemTypeCode() { }
            public static readonly string ServerConfigurationPlan = "V";
            public static readonly string RoleConfigurationPlan = "R";
            public static readonly string OrchestrationPlan = "O";
            public static readonly string TemplatePlan = "T";
            public static readonly string Script = "S";
            public static readonly string File = "F";
            public static readonly string TextTemplate = "M";
        }
    }
}

/*
 * Checks that execution records round-trip through the DB helpers. The first test starts an
 * execution, nests one log scope under another, writes entries at levels 0, 20 and 10, completes
 * the child scope and then the execution, and reads each result back through several queries. The
 * second test starts an execution with run state X and checks that Executions_ServiceStartCleanup
 * turns it into run state C with status E and an end date, while keeping its simulation flag. Each
 * test deletes its execution in a finally block, so a failed assertion leaves no rows behind.
 */
using System;
using System.Linq;
using System.Text;
using Privobex.Data;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class ExecutionsTests
    {
        [Fact]
        public void AnExecutionLogsIntoNestedScopesAndIsCompleted()
        {
            var start = new DateTime(2026, 7, 8, 9, 10, 11);
            // The second argument is the run state code; the second test later filters on it. The
            // manual type name and configuration are read back unchanged at the end.
            var executionId = DB.Executions_StartExecution(start, "M", (YNIndicator)false, ManualExecutionType_Name: "db8 manual", ManualExecution_Configuration: "<Manual/>");
            try
            {
                var rootScope = DB.Executions_CreateLogScope(executionId, Encoding.UTF8.GetBytes("root"), null, start);
                var childScope = DB.Executions_CreateLogScope(executionId, Encoding.UTF8.GetBytes("child"), rootScope, start);
                // Scope sequences start at 1 for a new execution and go up by one in creation
                // order, so the root is 1 and the child is 2.
                Assert.Equal(new int?[] { 1, 2 }, new[] { rootScope, childScope });
                // No scope 99 exists in this execution, so using it as a parent has to fail.
                Assert.ThrowsAny<Exception>(() => DB.Executions_CreateLogScope(executionId, Encoding.UTF8.GetBytes("orphan"), 99, start));
                DB.Executions_AddLogEntry(executionId, childScope, 0, Encoding.UTF8.GetBytes("debug"), start);
                DB.Executions_AddLogEntry(executionId, childScope, 20, Encoding.UTF8.GetBytes("warning"), start);
                DB.Executions_AddLogEntry(executionId, rootScope, 10, Encoding.UTF8.GetBytes("info"), start);
                DB.Executions_CompleteLogScope(executionId, childScope, start.AddSeconds(1));

                var scopes = DB.Executions_GetExecutionLogScopes(executionId);
                Assert.Equal(new int?[] { null, 1 }, scopes.Select(s => s.Parent_Scope_Sequence));
                // The root holds only the level 10 entry itself, yet it reports 20. The highest
                // level of the child scope is expected to count toward its parent.
                Assert.Equal(new int?[] { 20, 20 }, scopes.Select(s => s.HighestLogEntry_Level));
                // Only the child scope was completed, so the root keeps a null end date.
                Assert.Equal(new DateTime?[] { null, start.AddSeconds(1) }, scopes.Select(s => s.End_Date));
                string texts(System.Collections.Generic.IEnumerable<global::Privobex.Otter.Data.Tables.ScopedExecutionLogEntries> entries) => string.Join(",", entries.Select(e => Encoding.UTF8.GetString(e.LogEntry_Text)));
                // With no scope, no level and the flag false, the level 0 entry is left out, and
                // warning and info come back in the order they were written.
                Assert.Equal("warning,info", texts(DB.Executions_GetLogEntries(executionId, null, null, (YNIndicator)false)));
                Assert.Equal("debug,warning", texts(DB.Executions_GetLogEntries(executionId, childScope, 20, (YNIndicator)true)));
                // Entries are numbered across the whole execution (debug 1, warning 2, info 3), so
                // reading from sequence 3 yields only info.
                Assert.Equal("info", texts(DB.Executions_GetPartialExecutionLog(executionId, 3, (YNIndicator)false)));

                DB.Executions_CompleteExecution(executionId, start.AddMinutes(1), "W");
                var execution = DB.Executions_GetExecution(executionId);
                Assert.Equal(new object[] { "C", "W", start.AddMinutes(1), "db8 manual", "<Manual/>" }, new object[] { execution.ExecutionRunState_Code, execution.ExecutionStatus_Code, execution.End_Date, execution.ManualExecutionType_Name, execution.ManualExecution_Configuration });
            }
            finally
            {
                DB.Executions_DeleteExecution(executionId);
            }
            // Once the execution is deleted, looking it up returns null instead of throwing.
            Assert.Null(DB.Executions_GetExecution(executionId));
        }

        [Fact]
        public void TheServiceStartEndsExecutionsLeftRunningAsFailed()
        {
            var executionId = DB.Executions_StartExecution(DateTime.UtcNow, "X", (YNIndicator)true);
            try
            {
                // The filter by run state X must find the row before cleanup, which shows the
                // cleanup below is what changes it.
                Assert.Contains(DB.Executions_GetExecutions(ExecutionRunState_Code: "X"), e => e.Execution_Id == executionId);
                DB.Executions_ServiceStartCleanup();
                var execution = DB.Executions_GetExecution(executionId);
                Assert.Equal(new object[] { "C", "E", (YNIndicator)true }, new object[] { execution.ExecutionRunState_Code, execution.ExecutionStatus_Code, execution.Simulation_Indicator });
                Assert.NotNull(execution.End_Date);
            }
            finally
            {
                DB.Executions_DeleteExecution(executionId);
            }
        }
    }
}

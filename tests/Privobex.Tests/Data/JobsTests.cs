/*
 * Builds two environments, three servers, a role, two schedules and a template. It then creates
 * one job that targets a server, a role and an environment. It checks which servers the job runs
 * on, how the job reads back, and what disabling the job and recording a run do to the schedule
 * and the job's history. Everything is deleted in finally, the execution and job first. The job
 * and template must be gone afterwards.
 */
using System;
using System.Linq;
using Privobex.Data;
using Privobex.Otter.Data;
using Xunit;

namespace Privobex.Tests.Data
{
    public class JobsTests
    {
        [Fact]
        public void AJobOnRolesInEnvironmentsRunsOnTheirServersAndIsDisabledOnItsSchedule()
        {
            var prodId = DB.Environments_CreateOrUpdateEnvironment("db8 jobs prod", null, null);
            var testId = DB.Environments_CreateOrUpdateEnvironment("db8 jobs test", null, null);
            // web1 and sql1 sit in prod, and web2 sits in test. Only web1 and web2 belong to the
            // web role created below.
            var web1 = DB.Servers_CreateOrUpdateServer("db8-web1", "N", EnvironmentIds_Csv: prodId.ToString());
            var web2 = DB.Servers_CreateOrUpdateServer("db8-web2", "N", EnvironmentIds_Csv: testId.ToString());
            var sql1 = DB.Servers_CreateOrUpdateServer("db8-sql1", "N", EnvironmentIds_Csv: prodId.ToString());
            var webId = DB.ServerRoles_CreateOrUpdateServerRole("db8 jobs web", ServerIds_Csv: $"{web1},{web2}");
            var scheduleId = DB.Schedules_CreateOrUpdateSchedule("db8 nightly", "<Schedule/>", (YNIndicator)true);
            var idleScheduleId = DB.Schedules_CreateOrUpdateSchedule("db8 idle", "<Schedule/>", (YNIndicator)false);
            var templateId = DB.JobTemplates_CreateOrUpdateJobTemplate("db8 template", "<JobTemplate/>");
            // The job lists web2 as a server, the web role and the prod environment. The expected
            // servers are web1 (in the role and in prod) and web2 (listed directly, though it is
            // in test). sql1 is in prod but not in the role, so it is left out.
            var jobId = DB.Jobs_CreateJob("O", "deploy", null, scheduleId, "db8 job", "D", null, (YNIndicator)false, $"{web2}", $"{webId}", $"{prodId}", templateId);
            // Declared outside the try so that the finally block can delete the execution.
            int? executionId = null;
            try
            {
                Assert.Equal(new[] { "db8-web1", "db8-web2" }, DB.Jobs_GetServersForExecution(jobId).Select(s => s.Server_Name).OrderBy(n => n));
                var job = DB.Jobs_GetJob(jobId);
                var extended = job.Jobs_Extended.Single();
                // A newly created job reads back with state P, and the schedule and template ids
                // resolve to their names.
                Assert.Equal(new object[] { "P", "db8 nightly", "db8 template" }, new object[] { extended.JobState_Code, extended.Schedule_Name, extended.TriggeredByTemplate_Name });
                Assert.Equal(new[] { web2.Value }, job.Servers_Extended.Select(s => s.Server_Id));
                Assert.Equal(new[] { webId.Value }, job.ServerRoles_Extended.Select(r => r.ServerRole_Id));
                Assert.Equal(new[] { prodId.Value }, job.Environments_Extended.Select(e => e.Environment_Id));
                // The enabled job counts toward its schedule's active jobs.
                Assert.Equal(1, DB.Schedules_GetSchedule(scheduleId).Active_Job_Count);

                // Disabling the job moves it to state D and takes it out of the schedule's active
                // count.
                DB.Jobs_UpdateRecurringJob(jobId, SetDisabled_Indicator: (YNIndicator)true);
                Assert.Contains(DB.Jobs_GetJobs(JobState_Code: "D"), j => j.Job_Id == jobId);
                Assert.Equal(0, DB.Schedules_GetSchedule(scheduleId).Active_Job_Count);
                var lastRun = new DateTime(2026, 5, 6, 7, 8, 9);
                DB.Executions_UpdateJobState(jobId, "C", lastRun);
                // The date given to Executions_UpdateJobState comes back as the job's last run
                // date.
                Assert.Equal(lastRun, DB.Jobs_GetJob(jobId).Jobs_Extended.Single().LastRun_Date);
                executionId = DB.Executions_StartExecution(lastRun, "M", (YNIndicator)false, jobId, web1);
                DB.Executions_CompleteExecution(executionId, lastRun, "S");
                // The execution is tied to both the job and web1, so it shows in web1's history
                // and as the job's latest completed execution.
                Assert.Equal(executionId, DB.Jobs_GetJobHistory(1, web1).Single().Execution_Id);
                Assert.Equal(executionId, DB.Jobs_GetJob(jobId).Jobs_Extended.Single().LatestCompleted_Execution_Id);

                // The idle schedule was created with its flag false. Listing with false leaves it
                // out, while listing with true includes it.
                Assert.DoesNotContain(DB.Schedules_GetSchedules((YNIndicator)false), s => s.Schedule_Id == idleScheduleId);
                Assert.Contains(DB.Schedules_GetSchedules((YNIndicator)true), s => s.Schedule_Id == idleScheduleId);
                Assert.Equal(templateId, DB.JobTemplates_GetJobTemplates(JobTemplate_Name: "db8 template").Single().JobTemplate_Id);
                // No raft has id -1, so creating the job must fail.
                Assert.ThrowsAny<Exception>(() => DB.Jobs_CreateJob("O", "deploy", -1, null, "db8 no raft", "D", null, null, null, null, null));
            }
            finally
            {
                DB.Executions_DeleteExecution(executionId);
                DB.Jobs_DeleteJob(jobId);
                DB.JobTemplates_DeleteJobTemplate(templateId);
                DB.Schedules_DeleteSchedule(scheduleId);
                DB.Schedules_DeleteSchedule(idleScheduleId);
                DB.ServerRoles_DeleteServerRole(webId);
                foreach (var id in new[] { web1, web2, sql1 })
                    DB.Servers_DeleteServer(id);
                DB.Environments_DeleteEnvironment(prodId);
                DB.Environments_DeleteEnvironment(testId);
            }
            Assert.Empty(DB.Jobs_GetJob(jobId).Jobs_Extended);
            Assert.Empty(DB.JobTemplates_GetJobTemplates(templateId));
        }
    }
}

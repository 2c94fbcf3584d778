using Microsoft.Win32.TaskScheduler;
using System;

namespace SoftwareUpdater
{
    class DeleteFileSheduledTask
    {
        public void SheduleDelete(string filepath, TimeSpan delay)
        {
            // Runs as SYSTEM, fires once after the delay, expires a minute later, and deletes itself
            // two minutes after that.
            TaskDefinition td = TaskService.Instance.NewTask();
            td.Principal.LogonType = TaskLogonType.ServiceAccount;
            td.Principal.UserId = "NT AUTHORITY\\SYSTEM";
            td.Settings.DeleteExpiredTaskAfter = TimeSpan.FromSeconds(120);
            //One time in x minutes
            RegistrationTrigger regTrigger = new RegistrationTrigger();
            regTrigger.Delay = delay;
            regTrigger.EndBoundary = DateTime.Now.Add(delay).AddMinutes(1);
            td.Triggers.Add(regTrigger);
     
            td.Actions.Add(new ExecAction("cmd", "/c \"del /f \"" + filepath + "\"\"", null));
            // Because the task name is fixed, each call replaces any earlier pending task.
            TaskService.Instance.RootFolder.RegisterTaskDefinition("ElvavanUpdateTask", td);
        }
    }

}

using Microsoft.Win32.TaskScheduler;
using System;

namespace SoftwareUpdater
{
    class DeleteFileSheduledTask
    {
        public void SheduleDelete(string filepath, TimeSpan delay)
        {
            // Runs as SYSTEM, fires once after the delay, and deletes itself two minutes after it
            // expires.
            TaskDefinition td = TaskService.Instance.NewTask();
            td.Principal.LogonType = TaskLogonType.ServiceAccount;
            td.Principal.UserId = "NT AUTHORITY\\SYSTEM";
            td.Settings.DeleteExpiredTaskAfter = TimeSpan.FromSeconds(120);
            //One time in x minutes
            RegistrationTrigger regTrigger = new RegistrationTrigger();
            regTrigger.Delay = delay;
            regTrigger.EndBoundary = DateTime.Now.Add(delay);
            td.Triggers.Add(regTrigger);
     
            td.Actions.Add(new ExecAction("cmd", "/c \"del /f \"" + filepath + "\"\"", null));
            // Because the task name is fixed, each call replaces any earlier pending task.
            TaskService.Instance.RootFolder.RegisterTaskDefinition("ElvavanUpdateTask", td);
        }
    }

}

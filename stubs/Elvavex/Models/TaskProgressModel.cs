// Stand-in for the Elvavex platform (Elvavex.Models): a long admin task run in the background,
// whose log and progress a page shows while it runs.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Web;
using Kooboo.CMS.Content.Models;

namespace Elvavex.Models
{
    public class TaskProgressModel
    {
        static readonly Dictionary<string, TaskProgressModel> tasks = new Dictionary<string, TaskProgressModel>();
        readonly StringBuilder log = new StringBuilder();

        /// <summary>Starts the work after startDelay ms on a background thread, with the request's context.</summary>
        public static TaskProgressModel CreateNew(Action<TaskProgressModel> work, string title, int refreshInterval, int startDelay)
        {
            var task = new TaskProgressModel
            {
                Id = Guid.NewGuid().ToString("N"),
                Title = title,
                RefreshInterval = refreshInterval,
                HttpContext = HttpContext.Current,
                Repository = Kooboo.CMS.Content.Models.Repository.Current == null ? null : Kooboo.CMS.Content.Models.Repository.Current.Name
            };
            lock (tasks) tasks[task.Id] = task;
            new Thread(() =>
            {
                Thread.Sleep(startDelay);
                try { work(task); }
                catch (Exception e) { task.LogError(e, true); task.Finish(); }
            }) { IsBackground = true }.Start();
            return task;
        }

        /// <summary>A task started by this process, or null.</summary>
        public static TaskProgressModel Get(string id)
        {
            TaskProgressModel task;
            lock (tasks) return tasks.TryGetValue(id ?? "", out task) ? task : null;
        }

        public string Id { get; private set; }
        public string Title { get; private set; }
        public object ControllerModel { get; set; }
        public int RefreshInterval { get; set; }
        public HttpContext HttpContext { get; private set; }
        public string Repository { get; private set; }
        public int Count { get; set; }
        public int Index { get; set; }
        public bool Finished { get; private set; }

        public string Log
        {
            get { lock (log) return log.ToString(); }
        }

        public void LogMessage(string msg, bool writeLine = false)
        {
            lock (log) { log.Append(msg); if (writeLine) log.AppendLine(); }
        }

        public void LogError(Exception ex, bool writeLine = false)
        {
            LogMessage("ERROR: " + ex.Message, writeLine);
            Kooboo.HealthMonitoring.Log.LogException(ex);
        }

        public void Finish()
        {
            Finished = true;
        }
    }
}

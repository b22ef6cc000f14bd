/*
 * Kills every running process that has the given name. A process that cannot be killed is skipped,
 * and the rest are still tried.
 */
using System.Diagnostics;

namespace ProcessUtilities
{
    static class ProcessKiller
    {
        internal static void KillProcessesByName(string NameToKill)
        {
            Process[] processes = Process.GetProcessesByName(NameToKill);
            if (processes.Length > 0)
            {
                foreach (Process tmpProcess in processes)
                {
                    // Any exception is swallowed, for example when a process has already exited,
                    // so one failure does not stop the loop.
                    try { tmpProcess.Kill(); }
                    catch { }
                }
            }
        }
    }
}

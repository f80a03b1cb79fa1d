/*
 * Starts the built game under mono from the test output folder, waits up to a minute for the
 * console line that reports a 16 by 16 physic map, then checks the process is still running.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

namespace RTSEngine.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task ProgramStartsAndLoadsTheDefaultMap()
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "RTSEngine.exe")
            {
                WorkingDirectory = Game.Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(info))
            {
                try
                {
                    // Reading runs on its own task so the wait below can time out; ReadLine
                    // returns null once the process closes its output, which yields false.
                    Task<bool> loaded = Task.Run(() =>
                    {
                        string line;
                        while ((line = process.StandardOutput.ReadLine()) != null)
                            if (line == "physicMap : width = 16 height = 16")
                                return true;
                        return false;
                    });
                    Assert.True(await Task.WhenAny(loaded, Task.Delay(60000)) == loaded && await loaded);
                    // Still running two seconds after the map loaded means the game neither exited
                    // nor crashed right after loading.
                    Assert.False(process.WaitForExit(2000));
                }
                finally
                {
                    // Kill runs in finally, so a failed assert leaves no game process behind.
                    if (!process.HasExited)
                        process.Kill();
                }
            }
        }
    }
}

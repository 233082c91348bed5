using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Shockmaster.Tests
{
    /// <summary>
    /// The shock-wave module stand-in (stubs/module/module) as a child process in a folder of its own,
    /// where it links COM1:/COM4: to its pty. Dispose also closes the program's port on it.
    /// </summary>
    sealed class ModuleStandIn : IDisposable
    {
        public static readonly string Root = FindRoot(Path.GetDirectoryName(typeof(ModuleStandIn).Assembly.Location));
        public readonly string Dir;
        private readonly bool ownDir;
        private readonly Process process;
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public ModuleStandIn(string dir = null)
        {
            ownDir = dir == null;
            Dir = dir ?? Path.Combine(Path.GetTempPath(), "module-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            process = new Process
            {
                StartInfo = new ProcessStartInfo(Path.Combine(Root, "stubs/module/module"))
                {
                    WorkingDirectory = Dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
                }
            };
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            Expect("ready");
        }

        private static string FindRoot(string dir)
        {
            while (!File.Exists(Path.Combine(dir, "stubs/module/module.c"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private string Expect(string start)
        {
            string line;
            if (!lines.TryTake(out line, 5000) || !line.StartsWith(start)) throw new InvalidOperationException("module said " + (line ?? "nothing") + ", not " + start);
            return line;
        }

        /// <summary>press N, release N, plug N standard|vactor, unplug N.</summary>
        public void Send(string command)
        {
            process.StandardInput.WriteLine(command);
            Expect("ok");
        }

        /// <summary>The module's `status` line as name -> value (valve1, pressure, count, set, freq, ...).</summary>
        public Dictionary<string, string> Status()
        {
            process.StandardInput.WriteLine("status");
            return Expect("status ").Split(' ').Skip(1).Select(kv => kv.Split('=')).ToDictionary(kv => kv[0], kv => kv[1]);
        }

        public void Dispose()
        {
            if (Communication.RS232Port != null) Communication.RS232Port.Close();
            Communication.RS232Port = null;
            // a frame half sent would make the program's send timer use the closed port
            typeof(Communication).GetField("NrBytesToSend", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            try { process.StandardInput.WriteLine("quit"); } catch (IOException) { }
            if (!process.WaitForExit(3000)) process.Kill();
            process.Dispose();
            if (ownDir) Directory.Delete(Dir, true);
        }
    }
}

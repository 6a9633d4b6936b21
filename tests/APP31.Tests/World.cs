/*
 * Builds a separate environment for each test. It consists of a temp folder named after the
 * process id and a counter, a conf.json pointing at a back end on a per-instance port, sample data
 * whose printers are moved to per-instance loopback addresses, and printer listeners that write
 * what they receive to files. A test then either calls InitInProcess to load the program's static
 * configuration in this process, or calls Run to start the program in a child process with
 * scripted steps and collect its output lines. Dispose stops the listeners, the back end and any
 * serial link, and it leaves the folder in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace APP31.Tests
{
    /// <summary>
    /// A kitchen PC for one test: a working folder with conf.json, the POS back-end stand-in with the
    /// sample data (printers moved to this test's loopback addresses, station = this PC), and printer stand-ins.
    /// </summary>
    public class World : IDisposable
    {
        /// <summary>
        /// Counts the World instances created in this process, and each instance uses its number
        /// for its port, folder and address block.
        /// </summary>
        private static int count;
        public readonly string Root;
        public readonly string Work;
        public readonly JObject Data;
        public readonly int Port;
        public PosBackend.Backend Backend;
        public readonly Dictionary<string, EscPosPrinter.Printer> Printers = new Dictionary<string, EscPosPrinter.Printer>();

        public static string TestDir
        {
            get { return Path.GetDirectoryName(typeof(World).Assembly.Location); }
        }

        public static string Repo
        {
            // This is five levels above the test assembly folder, and conf.json and the sample
            // data are read from there.
            get { return Path.GetFullPath(Path.Combine(TestDir, "../../../../..")); }
        }

        public World(Action<JObject> edit = null)
        {
            int n = ++count;
            // The first instance gets port 18081, the second 18082, and so on.
            Port = 18080 + n;
            Root = Path.Combine(Path.GetTempPath(), "app31-" + Process.GetCurrentProcess().Id + "-" + n);
            Work = Path.Combine(Root, "w");
            Directory.CreateDirectory(Work);
            // MONO_REGISTRY_PATH in Run points to this folder, so the child's writes to the Run
            // key end up in a file under Root.
            Directory.CreateDirectory(Path.Combine(Root, "reg/LocalMachine/software/microsoft/windows/currentversion/run"));
            JObject conf = JObject.Parse(File.ReadAllText(Path.Combine(Repo, "APP31/conf.json")));
            // The address is written without a scheme, as host:port.
            conf["dbserver"] = "127.0.0.1:" + Port;
            WriteFile("conf.json", conf.ToString());
            Data = JObject.Parse(File.ReadAllText(Path.Combine(Repo, "stubs/PosBackend/sample-data.json")));
            int ip = 20 + (n % 20) * 10;
            foreach (JObject p in Data["printers"])
            {
                p["ipAddr"] = "127.0.0." + ip++;
            }
            Data["printServers"][0]["station"] = "local";
            // The edit callback runs after the addresses and station are set and before data.json
            // is written, so the back end serves whatever it changes.
            if (edit != null) edit(Data);
            File.WriteAllText(Path.Combine(Root, "data.json"), Data.ToString());
            Backend = new PosBackend.Backend(Path.Combine(Root, "data.json"), "http://127.0.0.1:" + Port + "/");
        }

        /// <summary>The printer stand-in for printer code, in the given state.</summary>
        public EscPosPrinter.Printer Printer(string code, string state = "online")
        {
            // The port comes from the printer's type record and the address from the printer
            // record, and First throws if either code is missing.
            JObject p = (JObject)Backend.Data["printers"].First(x => (string)x["code"] == code);
            JObject type = (JObject)Backend.Data["printerTypes"].First(x => (string)x["code"] == (string)p["printerType"]);
            // Received bytes go to Root/<code>.txt, which is the file Printed reads.
            EscPosPrinter.Printer printer = new EscPosPrinter.Printer((string)p["ipAddr"], int.Parse((string)type["printport"]), Path.Combine(Root, code + ".txt"), state);
            // The printer is kept here so Dispose can stop it, and a second call for the same code
            // replaces the entry.
            Printers[code] = printer;
            return printer;
        }

        /// <summary>A serial printer: its stand-in joined by socat to the pty COMn in the working folder.</summary>
        public EscPosPrinter.Printer Serial(string code)
        {
            EscPosPrinter.Printer printer = Printer(code);
            JObject p = (JObject)Backend.Data["printers"].First(x => (string)x["code"] == code);
            JObject type = (JObject)Backend.Data["printerTypes"].First(x => (string)x["code"] == (string)p["printerType"]);
            // Links the pty COMn in Work to the TCP listener just started for this printer.
            socat = Process.Start("socat", "pty,link=" + Path.Combine(Work, "COM" + p["comm"]) + ",raw,echo=0 tcp:" + p["ipAddr"] + ":" + type["printport"]);
            // Waits at most 50 × 100 ms = 5 s for the link to appear, then returns whether or not
            // it exists.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(Work, "COM" + p["comm"])); i++) System.Threading.Thread.Sleep(100);
            return printer;
        }

        private Process socat;

        /// <summary>The folder the program is started in, when it is not its working folder.</summary>
        public string RunDir;

        public string Printed(string code)
        {
            string f = Path.Combine(Root, code + ".txt");
            // Returns an empty string when nothing has been printed yet.
            return File.Exists(f) ? File.ReadAllText(f) : "";
        }

        public JObject Card(string id)
        {
            return (JObject)Backend.Data["dishcards"].First(x => (string)x["id"] == id);
        }

        /// <summary>Makes this test process start as Program.Main does, in the working folder.</summary>
        public void InitInProcess()
        {
            // Both the process directory and SysEnviroment.currentDirectory are set before any of
            // the configuration calls run.
            Directory.SetCurrentDirectory(Work);
            dbHelper.SysEnviroment.currentDirectory = Work;
            dbHelper.Config.printerCMDConfig();
            dbHelper.Config.styleConfig();
            dbHelper.Config.sysoptionConfig();
            dbHelper.SysEnviroment.getHtFormatList();
            dbHelper.SysEnviroment.getSysoptionConfig();
            dbHelper.SysEnviroment.DbConfigInitCheck();
        }

        /// <summary>A file of the program's working folder (its backslash names land beside the folder).</summary>
        public string FileName(string name)
        {
            // On Linux a backslash is an ordinary file-name character, so conf.json becomes the
            // file w\conf.json in Root, and Style/2.json becomes w\Style\2.json there.
            return Work + "\\" + name.Replace('/', '\\');
        }

        /// <summary>Today's log of a thread in a log folder (PrintLog, PrintLog_Print, ...), or "".</summary>
        public string Log(string dir, string thread)
        {
            // Unlike FileName, this builds real subfolders: Work/dir/thread/yyyyMMdd.txt for the
            // current date.
            string f = Path.Combine(Work, dir, thread, DateTime.Now.ToString("yyyyMMdd") + ".txt");
            return File.Exists(f) ? File.ReadAllText(f) : "";
        }

        public void WriteFile(string name, string text)
        {
            File.WriteAllText(FileName(name), text);
        }

        public string ReadFile(string name)
        {
            return File.Exists(FileName(name)) ? File.ReadAllText(FileName(name)) : "";
        }

        /// <summary>Runs APP31 (Program.Main) in a child process, playing the steps; returns what it printed.</summary>
        public List<string> Run(params string[] steps)
        {
            int code;
            return Run(out code, null, steps);
        }

        public List<string> Run(out int exitCode, Action<Process, List<string>> whileRunning, params string[] steps)
        {
            // Starts the test assembly itself under mono, passing each step quoted as one
            // argument.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(World).Assembly.Location + "\" " + string.Join(" ", steps.Select(s => "\"" + s + "\"")));
            // RunDir changes only the start folder, and the files are still checked in Work.
            psi.WorkingDirectory = RunDir ?? Work;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardInput = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "reg");
            psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(TestDir, "libSerialPty.so");
            List<string> lines = new List<string>();
            using (Process p = Process.Start(psi))
            {
                // Output arrives on another thread, so the additions here and the reads in
                // WaitReady share the lock on lines.
                p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
                p.BeginOutputReadLine();
                // The callback runs after output reading has started, so it can watch lines while
                // the child is running.
                if (whileRunning != null) whileRunning(p, lines);
                // The child gets two minutes at most and is then killed, and the untimed
                // WaitForExit that follows also waits for the redirected output to be fully read
                // before the exit code and lines are used.
                if (!p.WaitForExit(120000)) p.Kill();
                p.WaitForExit();
                exitCode = p.ExitCode;
            }
            // The lines of every run pile up in Root/driver.txt.
            File.AppendAllLines(Path.Combine(Root, "driver.txt"), lines);
            return lines;
        }

        /// <summary>Waits until the child has printed "ready" (the driver's stdin step) n times.</summary>
        public static void WaitReady(Process p, List<string> lines, int n)
        {
            // Waits up to 1200 × 100 ms = 120 s, the same limit as Run, and returns without error
            // on timeout or when the child exits.
            for (int i = 0; i < 1200; i++)
            {
                lock (lines) if (lines.Count(l => l == "ready") >= n || p.HasExited) return;
                System.Threading.Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            // Root is not deleted.
            if (socat != null && !socat.HasExited) socat.Kill();
            foreach (EscPosPrinter.Printer p in Printers.Values) p.Stop();
            Backend.Stop();
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NSDemoDisplay;

namespace BrimeDex.Tests
{
    /// <summary>Reads and calls the main window's private members (its designer fields and handlers).</summary>
    public static class Priv
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            FieldInfo field = type.GetField(name, All);
            if (field != null)
                return (T)field.GetValue(target is Type ? null : target);
            return (T)type.GetProperty(name, All).GetValue(target is Type ? null : target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            OnTheWindowsThread();
            Type type = target as Type ?? target.GetType();
            foreach (MethodInfo method in type.GetMethods(All))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                    return method.Invoke(target is Type ? null : target, args);
            }
            throw new MissingMethodException(type.Name, name);
        }

        /// <summary>
        /// Runs the test as the program's window thread: a worker that a handler starts reports its progress and
        /// completion through the message loop that Pump runs, not on pool threads (where xunit's context sends them,
        /// and where they would draw the window's controls beside the test thread).
        /// </summary>
        public static void OnTheWindowsThread()
        {
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        /// <summary>Lets queued UI work (BeginInvoke, timers) run.</summary>
        public static void Pump(int milliseconds = 200)
        {
            OnTheWindowsThread();
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>The main window as Program.Main creates it, shown under Xvfb.</summary>
    public static class MainWindow
    {
        public static frmDemoDisplay Create()
        {
            Priv.OnTheWindowsThread();
            // The update check runs on a static worker that each window starts; one at a time.
            while (frmDemoDisplay.UpdateSetUpFileCheck_worker.IsBusy)
                Priv.Pump(50);
            var form = new frmDemoDisplay(new frmDemoDisplay.DemoDisplayInputArg());
            form.Show();
            Priv.Pump(300);
            return form;
        }
    }

    /// <summary>A throw-away account database on the local MariaDB server (stubs/mariadb/setup.sh made the login).</summary>
    public sealed class TestAccountDb : IDisposable
    {
        public const string Connection = "Server=127.0.0.1;Port=3306;Uid=brimedex;Pwd=brimedex;Database=brimedex;SslMode=None;";
        public readonly string Name;

        public TestAccountDb(string name)
        {
            Name = name;
            Exec("DROP DATABASE IF EXISTS `" + name + "`; CREATE DATABASE `" + name + "`; USE `" + name + "`; " +
                File.ReadAllText(Path.Combine(RepoRoot(), "src", "Database", "ServerAccount.sql")));
        }

        public static void Exec(string sql)
        {
            using (var conn = new MySqlConnection(Connection))
            {
                conn.Open();
                new MySqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (var conn = new MySqlConnection(Connection))
            {
                conn.Open();
                return new MySqlCommand(sql, conn).ExecuteScalar();
            }
        }

        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "src", "BrimeDex.csproj")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public void Dispose()
        {
            Exec("DROP DATABASE IF EXISTS `" + Name + "`");
        }
    }

    /// <summary>A linked pair of pseudo-terminals made with socat.</summary>
    public sealed class PtyPair : IDisposable
    {
        public readonly string A;
        public readonly string B;
        readonly Process socat;

        public PtyPair()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            A = Path.Combine(dir, "a");
            B = Path.Combine(dir, "b");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B) { UseShellExecute = false });
            for (int i = 0; i < 50 && !(File.Exists(A) && File.Exists(B)); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            if (!socat.HasExited)
                socat.Kill();
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using powernarty;
using Xunit;

// The program's forms share static fields and one display: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Runs the program's forms as a user would, on the display of the test run (xvfb-run).
    /// </summary>
    public static class Ui
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Form1).Assembly.Location);

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs work while the modal windows it opens are answered: each message box with answer,
        /// its text kept in the list returned; any other dialog is handed to dialog.
        /// </summary>
        public static List<string> Modal(Action work, DialogResult answer, Action<Form> dialog = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                    if (f.Modal && answered.Add(f))
                    {
                        if (f.GetType().Name != "MessageBoxForm")
                            dialog(f);
                        else
                        {
                            texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                            f.DialogResult = answer;
                        }
                    }
            };
            timer.Start();
            try { work(); }
            finally { timer.Dispose(); }
            return texts;
        }

        public static void Tap(Control control, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        public static MenuItem Item(Menu menu, string text)
        {
            foreach (MenuItem item in menu.MenuItems)
            {
                MenuItem found = item.Text == text ? item : Item(item, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// slowacja.sdf as a sync leaves it: one row of eleven text columns in data, snieg and
        /// wyciagi, and the time of the last sync.
        /// </summary>
        public static void Database(string[] snieg, DateTime lastSync)
        {
            File.Delete(Path.Combine(Folder, "slowacja.sdf"));
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(Folder, "slowacja.sdf")))
            {
                db.Open();
                string[] sql = { "create table data ([1] text, [2] text, [3] text, [4] text, [5] text, [6] text, [7] text, [8] text, [9] text, [10] text, [11] text)",
                    "create table snieg as select * from data", "create table wyciagi as select * from data",
                    "create table __sysMergeSubscriptions (LastSuccessfulSync datetime)" };
                foreach (string s in sql)
                    new SqliteCommand(s, db).ExecuteNonQuery();
                SqliteCommand insert = new SqliteCommand("insert into __sysMergeSubscriptions values (@sync)", db);
                insert.Parameters.AddWithValue("@sync", lastSync);
                insert.ExecuteNonQuery();
                foreach (string table in new string[] { "data", "snieg", "wyciagi" })
                {
                    insert = new SqliteCommand("insert into " + table + " values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11)", db);
                    for (int i = 0; i < 11; i++)
                        insert.Parameters.AddWithValue("@" + (i + 1), table == "snieg" ? snieg[i] : table + i);
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Starts Form1 as Program.Main does and lets its start-up timer run; the boxes it shows
        /// are answered with answer.
        /// </summary>
        public static Form1 Start(DialogResult answer, out List<string> boxes)
        {
            Form1.datas = DateTime.MinValue;
            Form1 form = new Form1();
            boxes = Modal(() => { form.Show(); Pump(1500); }, answer);
            return form;
        }

        /// <summary>
        /// The stand-in sync server on a free port, with the program's HTTP sent to it as
        /// src/App.config does; the publication is a file in a new folder.
        /// </summary>
        public static TcpListener Server(string publication, out string file)
        {
            file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "slowacja.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, publication);
            TcpListener server = Serwer.Start(file, 0);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            return server;
        }
    }
}

/*
 * Drives the WifiManager windows and on-screen keyboard directly, with no Application.Run loop:
 * Application.DoEvents pumps messages so shown forms load, timers tick and cross-thread calls get
 * processed. Each WifiManager test calls EnvironmentTests.TemporaryHome before touching files,
 * builds a Controller, wraps it in frmMain and checks named controls, the settings file and the
 * diagnostics log. Private handlers are reached through reflection to run the watchdog report, the
 * Windows start-up branch and tree clicks. Modal dialogs are answered by WinForms timers that tick
 * inside the dialog's own message loop. KeyboardTests types on frmKeyboard under the invariant
 * culture and checks both the shown text and the parsed Result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mivatix.Common;
using WifiManager;
using WifiManager.Classes;
using WifiManager.Components;
using WifiManager.Forms;
using Xunit;

namespace Tests
{
    public class WifiManagerTests
    {
        /// <summary>
        /// Searches every level below parent, not just its direct children. Single throws when the
        /// name is missing or used twice, so a renamed control fails the test at once instead of
        /// giving null.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Depth-first walk that yields each descendant of type T before that descendant's own
        /// children; parent itself is never yielded. It is internal so KeyboardTests can match
        /// keyboard buttons by their Text, where Controls.Find by name doesn't help.
        /// </summary>
        internal static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T match)
                    yield return match;
                foreach (T inner in All<T>(child))
                    yield return inner;
            }
        }

        static string LogFile()
        {
            return Path.Combine(MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.LocalAppData), Constants.FILE_DIAGNOSTICS);
        }

        /// <summary>Reads the log while the controller still holds it open.</summary>
        static string ReadLog()
        {
            // FileShare.ReadWrite is required because the other handle has write access; an open
            // that only allows sharing for reading would be refused with a sharing violation.
            using (var reader = new StreamReader(new FileStream(LogFile(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        [Fact]
        public void StartLogsLoadsSettingsAndShowsTheLinuxNotice()
        {
            EnvironmentTests.TemporaryHome();
            // With false, Language stays EN; the loader test expects a different language and
            // UseSelvodexLayout when true is passed.
            var controller = new Controller(false);
            var form = new frmMain(controller);
            form.Show();
            // Show alone does not process the queued Load and layout messages; pumping once lets
            // frmMain_Load run before its controls are inspected.
            Application.DoEvents();
            try
            {
                // On Linux the form hides the Wi-Fi actions: the notice label shows, Refresh is
                // disabled and Activate is hidden, matching the "Running in Linux OS" log line
                // checked below.
                Assert.True(Find<Label>(form, "lblNotAvailable").Visible);
                Assert.Equal("Not available in this version...", Find<Label>(form, "lblNotAvailable").Text);
                Assert.False(Find<Button>(form, "btnRefresh").Enabled);
                Assert.False(Find<Button>(form, "btnActivate").Visible);
                // A fresh home gives the Name sort, and the settings file has already been written
                // with it stored as 0.
                Assert.Equal(SortMode.Name, controller.MySettings.Sort);
                Assert.Equal("EN", controller.Language);
                string settingsFile = Path.Combine(MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.LocalAppData), Constants.FILE_SETTINGS);
                Assert.Contains("<sortMethod>0</sortMethod>", File.ReadAllText(settingsFile));

                // The watchdog reports from its own thread; the window shows Online while connected.
                Action<bool> report = (Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), form,
                    typeof(frmMain).GetMethod("onInternetConnectionChanged", BindingFlags.Instance | BindingFlags.NonPublic));
                // If the handler marshals its work to the UI thread, a plain Join would block the
                // very thread that has to run it; pumping messages until the worker ends lets that
                // call finish.
                var worker = new Thread(() => report(true));
                worker.Start();
                while (worker.IsAlive)
                    Application.DoEvents();
                Assert.True(Find<Label>(form, "lblOnline").Visible);
                // Called on the UI thread itself, the change is applied at once, so no pumping is
                // needed before the check.
                report(false);
                Assert.False(Find<Label>(form, "lblOnline").Visible);
            }
            finally
            {
                // Closing the main window ends the application (Application.Exit), which would end
                // the next test's dialogs too: only the Exit test does that.
                form.Dispose();
            }
            // All four lines must appear within a single start-up: controller construction,
            // localization and the form's load each write part of them.
            string log = ReadLog();
            Assert.Contains("----Application startup----", log);
            Assert.Contains("Applying localization: EN", log);
            Assert.Contains("Running in Linux OS", log);
            Assert.Contains("Starting internet watchdog", log);
        }

        [Fact]
        public void LoaderLanguageIsReadAndABigLogStartsAgain()
        {
            EnvironmentTests.TemporaryHome();
            // loader.xml sits in the shared CommonAppData folder rather than the temporary home,
            // so the test writes it only when absent and deletes only its own copy. An existing
            // loader's language is unknown, which is why the language check is skipped in that
            // case.
            string loader = Path.Combine(MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.CommonAppData), "loader.xml");
            // The log starts one character over MAX_LOG_SIZE; after the controller starts, no run
            // of x survives, so the oversized log was started again rather than appended to.
            File.WriteAllText(LogFile(), new string('x', Constants.MAX_LOG_SIZE + 1));
            bool ownLoader = !File.Exists(loader);
            if (ownLoader)
                File.WriteAllText(loader, "<loader><language>nl-NL</language></loader>");
            try
            {
                var controller = new Controller(true);
                if (ownLoader)
                    Assert.Equal("nl-NL", controller.Language);
                // Passing true is expected to turn on UseSelvodexLayout.
                Assert.True(controller.UseSelvodexLayout);
            }
            finally
            {
                if (ownLoader)
                    File.Delete(loader);
            }
            Assert.DoesNotContain("xxx", ReadLog());
        }

        [Fact]
        public void HelpOpensItsDialogAndExitEndsTheSession()
        {
            EnvironmentTests.TemporaryHome();
            var controller = new Controller(false);
            var form = new frmMain(controller);
            form.Show();
            Application.DoEvents();

            string seen = null;
            // The Help click does not return until its dialog closes, so this timer ticks inside
            // that dialog's loop. It polls every 200 ms until the frmHelp appears, stops itself so
            // it cannot tick a second time, reads the message and presses OK, which lets
            // PerformClick below return.
            var closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                var help = Application.OpenForms.OfType<frmHelp>().FirstOrDefault();
                if (help == null)
                    return;
                closer.Stop();
                seen = All<Label>(help).First(l => l.Name == "lblMessage").Text;
                All<Button>(help).First(b => b.Name == "btnOK").PerformClick();
            };
            closer.Start();
            Find<Button>(form, "btnHelp").PerformClick();
            closer.Dispose();

            // The help text has to mention each of the main buttons by name.
            Assert.Contains("Refresh", seen);
            Assert.Contains("Connect", seen);
            Assert.Contains("Exit", seen);

            Find<Button>(form, "btnExit").PerformClick();
            // Exit writes a closing line to the log, and nothing is written after it.
            Assert.EndsWith("End of session", File.ReadAllText(LogFile()).TrimEnd());
        }

        [Fact]
        public void WindowsBranchListsAndConnectsThroughTheWifiStandIn()
        {
            string home = EnvironmentTests.TemporaryHome();
            string networks = Path.Combine(home, "networks.txt");
            // Each line is name;signal;password, where an empty password marks an open network.
            // The environment variable points the Wi-Fi layer at this file.
            File.WriteAllText(networks, "Field;60;\nFarm;80;\nOffice;90;secret123\n");
            Environment.SetEnvironmentVariable("MIVATIX_WIFI_NETWORKS", networks);
            var form = new frmMain(new Controller(false));
            try
            {
                form.Show();
                Application.DoEvents();
                // The branch that frmMain_Load takes on Windows.
                typeof(frmMain).GetMethod("InitWifiManagerData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);

                var tree = Find<TreeView>(form, "trvHotspots");
                // Node text is the signal followed by a percent sign, four spaces and the name, in
                // the same order as the file.
                Assert.Equal(new[] { "60%    Field", "80%    Farm", "90%    Office" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.True(tree.Enabled);

                // Connect with no network checked connects to none; then the user checks Farm.
                var status = Find<Label>(form, "lblConnectionStatus");
                string before = status.Text;
                // The button is enabled by hand so the click runs even though no scan result has
                // been chosen; with nothing checked, the status text must stay as it was.
                Find<Button>(form, "btnConnect").Enabled = true;
                Find<Button>(form, "btnConnect").PerformClick();
                Application.DoEvents();
                Assert.Equal(before, status.Text);
                var click = typeof(frmMain).GetMethod("trvHotspots_OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Invokes the click handler directly with a left click on Farm; the handler is
                // what sets Checked on the node.
                click.Invoke(form, new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes[1], MouseButtons.Left, 1, 60, 5) });
                Assert.True(tree.Nodes[1].Checked);
                Find<Button>(form, "btnConnect").PerformClick();
                // The connection completes asynchronously: poll up to 100 times at 20 ms, about
                // two seconds, pumping messages until the status reads Farm.
                for (int i = 0; i < 100 && status.Text != "Farm"; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal("Farm", status.Text);

                // Office asks for its password; a password typed and then cancelled is not used.
                click.Invoke(form, new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes[2], MouseButtons.Left, 1, 60, 5) });
                // Office has a password, so Connect opens frmKeyboard and blocks; this timer ticks
                // inside that loop. It types secret123 on visible keys and then presses the
                // seventh button of flpAlphabetic2, the key this test uses to cancel.
                var cancel = new System.Windows.Forms.Timer { Interval = 100 };
                cancel.Tick += (sender, e) =>
                {
                    cancel.Stop();
                    var keyboard = Application.OpenForms.OfType<frmKeyboard>().Single();
                    foreach (string key in new[] { "s", "e", "c", "r", "e", "t", "1", "2", "3" })
                        All<KeyboardButton>(keyboard).First(b => b.Text == key && b.Visible).PerformClick();
                    ((KeyboardButton)Find<FlowLayoutPanel>(keyboard, "flpAlphabetic2").Controls[6]).PerformClick();
                };
                cancel.Start();
                Find<Button>(form, "btnConnect").PerformClick();
                Thread.Sleep(200);
                Application.DoEvents();
                // The cancelled entry leaves the Farm connection in place; Office is not joined
                // with the typed password.
                Assert.Equal("Farm", status.Text);

                // The scan ends on a thread of its own; the window must still be there for it.
                var scan = System.Diagnostics.Stopwatch.StartNew();
                // A busy loop instead of Sleep, so anything the finishing scan posts to the UI
                // thread is still processed before the form is disposed.
                while (scan.ElapsedMilliseconds < 1500)
                    Application.DoEvents();
            }
            finally
            {
                // Clearing the variable keeps later tests from reading this network list.
                Environment.SetEnvironmentVariable("MIVATIX_WIFI_NETWORKS", null);
                form.Dispose();
            }
        }

        [Fact]
        public void SettingsKeepDefaultsForBadEntriesAndSaveTheirThreeValues()
        {
            string file = Path.Combine(EnvironmentTests.TemporaryHome(), Constants.FILE_SETTINGS);
            // sortMethod holds text that is not a number, exportMethod holds 2 and importMethod is
            // absent.
            File.WriteAllText(file, "<settings><user><language>NL</language><sortMethod>abc</sortMethod><exportMethod>2</exportMethod></user></settings>");

            var settings = new Settings(file);
            // The unreadable sort falls back to Name, exportMethod 2 is read as ShapefilePolygon
            // and the missing import keeps SBGuidanceKml.
            Assert.Equal(SortMode.Name, settings.Sort);
            Assert.Equal(ExportMode.ShapefilePolygon, settings.Export);
            Assert.Equal(ImportMode.SBGuidanceKml, settings.Import);

            settings.Sort = SortMode.Date;
            settings.Import = ImportMode.RavenABFile;
            settings.Save();

            var loaded = new Settings(file);
            Assert.Equal(SortMode.Date, loaded.Sort);
            Assert.Equal(ExportMode.ShapefilePolygon, loaded.Export);
            Assert.Equal(ImportMode.RavenABFile, loaded.Import);
            // Save writes only sort, export and import, so the language entry read from the
            // original file is dropped.
            Assert.DoesNotContain("language", File.ReadAllText(file));
        }
    }

    public class KeyboardTests : IDisposable
    {
        /// <summary>
        /// Captured by the field initializer, which runs before the constructor switches the thread
        /// to the invariant culture; Dispose restores it. xUnit builds and disposes an instance for
        /// each test, so every test types with "." as the decimal separator.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        private readonly frmKeyboard keyboard = new frmKeyboard();

        public KeyboardTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            keyboard.Dispose();
            Thread.CurrentThread.CurrentCulture = culture;
        }

        void Show(KeyboardSetup setup)
        {
            // The layout is set before Show, and pumping afterwards lets it apply so that key
            // visibility is correct when keys are pressed.
            keyboard.SetLayout(setup);
            keyboard.Show();
            Application.DoEvents();
        }

        void Press(params string[] keys)
        {
            foreach (string key in keys)
                WifiManagerTests.All<KeyboardButton>(keyboard).First(b => b.Text == key && b.Visible).PerformClick();
        }

        string Input
        {
            // The keyboard's single MaskedTextBox holds the text typed so far.
            get { return WifiManagerTests.All<MaskedTextBox>(keyboard).Single().Text; }
        }

        [Fact]
        public void LettersAreTypedAndReturned()
        {
            Show(new KeyboardSetup { Type = KeyboardType.AlphaNumeric, AllowedCharacters = 20, Comment = "Wifi password" });
            Press("q", "w", " ", "1");
            Assert.Equal("qw 1", Input);
            Assert.Equal("qw 1", keyboard.Result);
        }

        [Fact]
        public void NumbersFollowTheDecimalRulesAndLimits()
        {
            // Worked through: the input starts at "0", and 1 replaces that zero. The second "." is
            // ignored and a third decimal (7) is refused, leaving "1.25", which parses to 1.25.
            Show(new KeyboardSetup { Type = KeyboardType.Decimal, Decimals = 2, Minimum = 1.0, Maximum = 50.0, Negative = true });
            Assert.Equal("0", Input);
            Press("1", ".", "2", ".", "5", "7");
            Assert.Equal("1.25", Input);
            Assert.Equal(1.25, keyboard.Result);

            // With two decimals already typed, further digits and another separator change
            // nothing.
            Press("5", "5");
            Press(".");
            Assert.Equal("1.25", Input);

            keyboard.SetLayout(new KeyboardSetup { Type = KeyboardType.Decimal, Decimals = 1, Minimum = 1.0, Maximum = 50.0 });
            Press("7", "7");
            // Typing 77 with a maximum of 50 gives a Result clamped to 50.
            Assert.Equal(50.0, keyboard.Result);
            keyboard.SetLayout(new KeyboardSetup { Type = KeyboardType.Decimal, Decimals = 1, Minimum = 1.0, Maximum = 50.0 });
            Press(".", "5");
            // A separator typed first gets a leading zero, so the input reads "0.5"; the Result is
            // raised to the minimum of 1.0.
            Assert.Equal("0.5", Input);
            Assert.Equal(1.0, keyboard.Result);
        }

        [Fact]
        public void IntegersHaveNoSeparatorKey()
        {
            Show(new KeyboardSetup { Type = KeyboardType.Numeric, Minimum = 0, Maximum = 100 });
            // The Numeric layout shows no separator key, and 42 typed comes back as the double 42.
            Assert.DoesNotContain(WifiManagerTests.All<KeyboardButton>(keyboard), b => b.Text == "." && b.Visible);
            Press("4", "2");
            Assert.Equal(42.0, keyboard.Result);
        }

        [Fact]
        public void ThePickListFiltersByWhatIsTyped()
        {
            var list = new List<string> { "Alpha", "Beta", "Almond" };
            Show(new KeyboardSetup { Type = KeyboardType.AlphaNumeric, List = list, AllowListModification = true });
            var box = WifiManagerTests.All<CustomListbox>(keyboard).Single();
            Assert.Equal(3, box.Items.Count);

            Press("a", "l");
            // Typing "al" keeps Alpha and Almond whatever their case and drops Beta; the list is
            // sorted first, so the order shown is not checked.
            Assert.Equal(new[] { "Almond", "Alpha" }, box.Items.Cast<string>().OrderBy(s => s));
            Press("x");
            Assert.Empty(box.Items);
            Assert.Equal("alx", keyboard.Result);
            // With AllowListModification, the typed "alx" is added to the very List passed in
            // through the setup.
            Assert.Contains("alx", list);
        }
    }
}

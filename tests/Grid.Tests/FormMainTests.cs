using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Grid.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in of stubs/SqlServer with its sample catalog on a free port.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process process;

        public readonly string Address;

        public StandIn()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "SqlServer.exe") + "\" 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line = process.StandardOutput.ReadLine() ?? "";
            Address = line.Split(' ').FirstOrDefault(w => w.StartsWith("127.0.0.1,"));
            Assert.True(Address != null, "the stand-in did not start: " + line);
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    /// <summary>
    /// Each job through the real form, as Program starts it, against the stand-in.
    /// </summary>
    public class FormMainTests : IClassFixture<StandIn>, IDisposable
    {
        private readonly StandIn server;
        private readonly FormMain form = new FormMain();

        public FormMainTests(StandIn server)
        {
            this.server = server;
            form.Show();
            Get<TextBox>("tb_adress").Text = server.Address;
            Key(form, Keys.Alt | Keys.C);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Get<T>(string name)
        {
            // If a control's field is renamed, GetField returns null and this throws
            // NullReferenceException rather than failing an assertion.
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Key(Control control, Keys keys)
        {
            // Calling the protected OnKeyDown runs that control's KeyDown handlers at once on this
            // thread, with no focus or real keystroke needed. Passing the form reaches its
            // shortcuts, and passing a text box reaches that box's own handler.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(keys) });
        }

        private static void PumpUntil(Func<bool> condition, string what)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "timed out waiting until " + what);
                // DoEvents processes the queued UI messages, so work that posts back to the form,
                // and the timer ticks from Answer, can run. The 20-second limit turns a hang into
                // a failed assertion.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers the next message box with this caption, on whichever thread shows it.
        /// </summary>
        private static System.Windows.Forms.Timer Answer(string caption, DialogResult answer)
        {
            // A Windows Forms timer ticks only while its thread pumps messages, either in a modal
            // box's own loop or in PumpUntil.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
                if (box != null)
                {
                    timer.Stop();
                    // Setting DialogResult closes a modal form with that result. BeginInvoke does
                    // it on the box's own thread.
                    box.BeginInvoke((Action)(() => box.DialogResult = answer));
                }
            };
            timer.Start();
            // The caller disposes the timer through using, which also stops it if no box ever
            // appeared.
            return timer;
        }

        private string[] Items(string list)
        {
            return Get<ListBox>(list).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        private string Output => Get<RichTextBox>("uiRichTextBox_code").Text;

        private void Connect()
        {
            Key(form, Keys.Alt | Keys.X);
            // Connection is judged by the link button's caption switching to its disconnect form.
            PumpUntil(() => Get<Button>("uiButton_link").Text == "断开数据库(Alt+X)", "connected");
        }

        private void Choose(string list, string item)
        {
            // A missing item gives index -1, which clears the selection instead of failing here.
            Get<ListBox>(list).SelectedIndex = Array.IndexOf(Items(list), item);
        }

        [Fact]
        public void ConnectListsDatabasesAndSecondPressDisconnects()
        {
            Connect();
            Assert.Equal(new[] { "ShopDB", "SchoolDB" }, Items("uiListBox_d"));
            Assert.Equal("2个数据库", Get<Label>("label_d").Text);
            Assert.True(Get<TextBox>("tb_password").ReadOnly);

            // Nothing is pumped before these checks, so a disconnect must finish inside the key
            // handler.
            Key(form, Keys.Alt | Keys.X);
            Assert.Empty(Items("uiListBox_d"));
            Assert.Empty(Items("uiListBox_t"));
            Assert.Equal("连接数据库(Alt+X)", Get<Button>("uiButton_link").Text);
            Assert.False(Get<TextBox>("tb_password").ReadOnly);
        }

        [Fact]
        public void WrongPasswordShowsTheLoginErrorAndLeavesInputsEditable()
        {
            Get<TextBox>("tb_password").Text = "wrong";
            using (Answer("失败", DialogResult.OK))
            {
                Key(form, Keys.Alt | Keys.X);
                PumpUntil(() => Get<Button>("uiButton_link").Text == "连接数据库(Alt+X)" && !Get<TextBox>("tb_password").ReadOnly, "the error was answered");
            }
            Assert.Empty(Items("uiListBox_d"));
            Assert.False(Get<TextBox>("tb_adress").ReadOnly);
        }

        [Fact]
        public void DatabaseFilterNarrowsAndArrowKeysWrap()
        {
            Connect();
            TextBox filter = Get<TextBox>("uiTextBox_d");
            ListBox list = Get<ListBox>("uiListBox_d");
            filter.Text = "sHoP";
            Assert.Equal(new[] { "ShopDB" }, Items("uiListBox_d"));
            filter.Text = "";
            Assert.Equal(new[] { "ShopDB", "SchoolDB" }, Items("uiListBox_d"));
            Assert.Equal(-1, list.SelectedIndex);

            // Select is lazy, so the keys are pressed only when ToArray enumerates. From no
            // selection, Down gives 0, then 1, then wraps to 0. Up from 0 wraps to 1, End gives
            // the last index 1, and Home gives 0.
            var moves = new[] { Keys.Down, Keys.Down, Keys.Down, Keys.Up, Keys.End, Keys.Home }.Select(k =>
            {
                Key(filter, k);
                return list.SelectedIndex;
            });
            Assert.Equal(new[] { 0, 1, 0, 1, 1, 0 }, moves.ToArray());
        }

        [Fact]
        public void ChoosingADatabaseListsItsTablesAndTheFilterNarrowsThem()
        {
            Connect();
            Choose("uiListBox_d", "SchoolDB");
            Assert.Equal(new[] { "Student", "Score" }, Items("uiListBox_t"));
            Assert.Equal("2个表", Get<Label>("label_t").Text);

            // "SC" matches Score but not Student, with case ignored.
            Get<TextBox>("uiTextBox_t").Text = "SC";
            Assert.Equal(new[] { "Score" }, Items("uiListBox_t"));
        }

        [Fact]
        public void ChoosingATableShowsItsClassWithOrWithoutNotes()
        {
            Connect();
            Get<TextBox>("tb_namespace").Text = "Shop.Models";
            Choose("uiListBox_d", "ShopDB");
            Choose("uiListBox_t", "Product");
            // The class appears after Alt+F. Pressing Alt+G before the second round leaves no
            // "///" line at all.
            Key(form, Keys.Alt | Keys.S);
            Key(form, Keys.Alt | Keys.F);
            Assert.Contains("namespace Shop.Models", Output);
            Assert.Contains("public class Product", Output);
            Assert.Contains("/// 单价", Output);
            Assert.Contains("public decimal price { get; set; }", Output);

            Key(form, Keys.Alt | Keys.G);
            Key(form, Keys.Alt | Keys.S);
            Key(form, Keys.Alt | Keys.F);
            Assert.Contains("public bool onSale { get; set; }", Output);
            Assert.DoesNotContain("///", Output);
        }

        [Fact]
        public void ProcedureKeysShowTheChosenTablesProcedures()
        {
            Connect();
            Choose("uiListBox_d", "ShopDB");
            Choose("uiListBox_t", "OrderInfo");
            Key(form, Keys.Alt | Keys.S);
            Assert.Contains("create procedure OrderInfoGet", Output);
            Assert.Contains("select count(*) from OrderInfo", Output);

            Key(form, Keys.Alt | Keys.Q);
            Assert.Contains("create procedure OrderInfoUpdate", Output);
            Assert.Contains("@remark varchar(200) = null,", Output);
            Assert.Contains("@amount decimal(10,2) = null,", Output);

            Key(form, Keys.Alt | Keys.D);
            Assert.Contains("create procedure OrderInfoDelete", Output);
            Assert.Contains("delete from OrderInfo", Output);
            // For @id '3,7' the test becomes ',3,7,' like '%,7,%', so id 7 and id 3 are deleted,
            // while id 37 is not, because ',37,' is not inside ',3,7,'.
            Assert.Contains("where ',' + @id + ',' like '%,' + cast(id as varchar(30)) + ',%'", Output);
        }

        [Fact]
        public void MergeWritesEveryClassInOneNamespace()
        {
            Connect();
            Get<TextBox>("tb_namespace").Text = "Shop";
            Choose("uiListBox_d", "ShopDB");
            Assert.NotEmpty(Items("uiListBox_t"));
            Key(form, Keys.Alt | Keys.Z);
            string text = Output.Trim();
            Assert.StartsWith("using System;", text);
            // Exactly one namespace line wraps all the classes.
            Assert.Single(text.Split('\n'), l => l.StartsWith("namespace"));
            Assert.Contains("namespace Shop", text);
            // The classes follow the table list's order.
            Assert.True(text.IndexOf("public class Product") < text.IndexOf("public class Category") && text.IndexOf("public class Category") < text.IndexOf("public class OrderInfo"));
            Assert.EndsWith("}", text);
        }

        [Fact]
        public void FilesAreWrittenOnePerTableUnderModel()
        {
            string folder = Path.Combine(Application.StartupPath, "Model", "SchoolDB");
            // Files left by an earlier run are removed first, so the check sees only this run's
            // files.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Connect();
            Choose("uiListBox_d", "SchoolDB");
            Assert.NotEmpty(Items("uiListBox_t"));
            using (Answer("文件生成完成", DialogResult.No))
            {
                Key(form, Keys.Alt | Keys.V);
            }
            try
            {
                // Sorted by name, because Directory.GetFiles does not promise any order.
                Assert.Equal(new[] { "Score.cs", "Student.cs" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                Assert.Contains("public class Student", File.ReadAllText(Path.Combine(folder, "Student.cs")));
                Assert.Contains("public class Score", File.ReadAllText(Path.Combine(folder, "Score.cs")));
            }
            finally
            {
                // The folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}

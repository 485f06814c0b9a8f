// Starts the editor once for every test, the way Main starts it once the trial window has closed
// with Continue, and runs test steps on the editor's window thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TorqueXBuilder3D;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Test classes that name the "Editor" collection run one after another rather than in
    /// parallel, which they need because they share one editor and its window thread.
    /// </summary>
    [CollectionDefinition("Editor")]
    public class EditorCollection
    {
    }

    public static class Editor
    {
        /// <summary>
        /// Set once by Start and never cleared, so every test in the run drives the same game.
        /// </summary>
        private static TorqueXBuilderGame _game;

        public static TorqueXBuilderGame Game
        {
            get
            {
                if (_game == null)
                {
                    Start();
                }
                return _game;
            }
        }

        public static FormMain Form
        {
            get { return Game.MainForm; }
        }

        public static string Folder
        {
            // Start makes this the working directory, so relative paths resolve against the test
            // output folder.
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'); }
        }

        private static void Start()
        {
            Environment.CurrentDirectory = Folder;
            Thread thread = new Thread(() =>
            {
                TorqueXBuilderGame game = new TorqueXBuilderGame();
                typeof(TorqueXBuilderGame).GetField("_gameInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
                game.Run();
            });
            // WinForms needs a single-threaded apartment for its windows and dialogs. A background
            // thread lets the test process exit without waiting for the game loop.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Polls every 100 ms, up to 600 times (about 60 seconds), until the game and its
            // SceneView exist. If they are still missing, the Assert below fails or the access
            // throws.
            for (int i = 0; i < 600 && (TorqueXBuilderGame.Instance == null || TorqueXBuilderGame.Instance.SceneView == null); i++)
            {
                Thread.Sleep(100);
            }
            _game = TorqueXBuilderGame.Instance;
            Assert.NotNull(_game.SceneView);
            Frames(5);
            Do(() =>
            {
                // ToList copies the matches first, because closing a form removes it from
                // OpenForms while the loop is going through them.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is FormStartup).ToList())
                {
                    form.Close();
                }
            });
        }

        public static void Do(Action action)
        {
            // Invoke blocks until the action has run on the form's thread.
            Form.Invoke(action);
        }

        public static T Do<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        // Lets the game loop run the given number of frames.
        public static void Frames(int count)
        {
            // About 20 ms per frame. The empty Do then waits until the window thread has handled
            // the messages queued before it.
            Thread.Sleep(count * 20);
            Do(() => { });
        }

        public static object Field(string name)
        {
            // Runs on the calling thread, not through Do. An unknown name makes GetField return
            // null, so this throws.
            return typeof(FormMain).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public static T Field<T>(string name)
        {
            return (T)Field(name);
        }

        // Clicks a menu or toolbar item of the main form, as the user does.
        public static void Click(string item)
        {
            object target = Field(item);
            // OnClick is protected, so it is reached by reflection and run on the window thread,
            // raising Click as a user's click would.
            Do(() => target.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty }));
        }

        private static string _project;

        // The game project the tests made, opened once through File > Open Project.
        public static string Project
        {
            get
            {
                if (_project == null)
                {
                    string project = GameProject.Make();
                    // The answer must be queued before the click. The dialog is modal, so Click
                    // blocks until it closes, and the timer answering it ticks inside the dialog's
                    // message loop.
                    AnswerFile("openFileDialog", project);
                    Click("menuFileOpenProject");
                    _project = project;
                }
                return _project;
            }
        }

        // Answers the next file dialog of the main form with the given file.
        public static void AnswerFile(string dialog, string file)
        {
            // None leaves the result alone; pressing the Open or Save button closes the dialog
            // itself.
            Answer(DialogResult.None, form =>
            {
                // The file name box is the first ComboBox whose text is not a filter such as
                // "(*.txt)".
                Controls(form).First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = file;
                Controls(form).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
            });
        }

        // Every node below the given ones, in tree order.
        public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        public static TreeNode AssetNode(string name)
        {
            // Find matches node names, not their text. With no match, [0] throws.
            return Field<TreeView>("treeAssets").Nodes.Find(name, true)[0];
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        // Answers the next modal window that opens: fill may set its controls, then it closes with result.
        public static void Answer(DialogResult result, Action<Form> fill = null)
        {
            Do(() =>
            {
                // Created on the window thread, so Tick runs there, even while a modal dialog's
                // loop is running.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (modal != null)
                    {
                        // Stopped before fill, so each Answer handles only one window.
                        timer.Stop();
                        if (fill != null)
                        {
                            fill(modal);
                        }
                        // Any result other than None closes the modal form once it is assigned.
                        if (result != DialogResult.None)
                        {
                            modal.DialogResult = result;
                        }
                    }
                };
                timer.Start();
            });
        }
    }
}

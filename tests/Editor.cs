// Starts the editor once for every test, the way Main starts it once the trial window has closed
// with Continue, and runs test steps on the editor's window thread.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TorqueXBuilder3D;
using Xunit;

namespace Tests
{
    [CollectionDefinition("Editor")]
    public class EditorCollection
    {
    }

    public static class Editor
    {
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
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            for (int i = 0; i < 600 && (TorqueXBuilderGame.Instance == null || TorqueXBuilderGame.Instance.SceneView == null); i++)
            {
                Thread.Sleep(100);
            }
            _game = TorqueXBuilderGame.Instance;
            Assert.NotNull(_game.SceneView);
            Frames(5);
            Do(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is FormStartup).ToList())
                {
                    form.Close();
                }
            });
        }

        public static void Do(Action action)
        {
            Form.Invoke(action);
        }

        public static T Do<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        // Lets the game loop run the given number of frames.
        public static void Frames(int count)
        {
            Thread.Sleep(count * 20);
            Do(() => { });
        }

        public static object Field(string name)
        {
            return typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public static T Field<T>(string name)
        {
            return (T)Field(name);
        }

        // Clicks a menu or toolbar item of the main form, as the user does.
        public static void Click(string item)
        {
            object target = Field(item);
            Do(() => target.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty }));
        }

        // Answers the next modal window that opens: fill may set its controls, then it closes with result.
        public static void Answer(DialogResult result, Action<Form> fill = null)
        {
            Do(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (modal != null)
                    {
                        timer.Stop();
                        if (fill != null)
                        {
                            fill(modal);
                        }
                        modal.DialogResult = result;
                    }
                };
                timer.Start();
            });
        }
    }
}

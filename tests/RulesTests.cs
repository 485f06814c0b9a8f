/*
 * Exercises the editor's trial and registration checks, project opening when only Release output
 * exists, and the schema reader, mostly through reflection into non-public members. The trial test
 * points XDG_CONFIG_HOME at a fresh temp folder so the trial file lives there, and it restores the
 * variable in finally.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using TorqueXBuilder3D;
using Xunit;

namespace Tests
{
    [Collection("Editor")]
    public class RulesTests
    {
        /// <summary>
        /// Looks up the static method named "Validate" followed by what on TorqueXBuilderGame,
        /// invokes it with no arguments on the window thread and unboxes its bool; for example,
        /// "TimeTrial" calls ValidateTimeTrial.
        /// </summary>
        private static bool Validate(string what)
        {
            return Editor.Do(() => (bool)typeof(TorqueXBuilderGame).GetMethod("Validate" + what, DialogTests.Any).Invoke(null, null));
        }

        [Fact]
        public void TrialEndsAfter30DaysAndRegistrationRefuses()
        {
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "txb-" + Path.GetRandomFileName()));
            try
            {
                // Guards that the trial file path follows the redirected variable, so the test
                // does not write the user's own trial file.
                Assert.StartsWith(Path.GetTempPath(), RegisterFormTrial.TrialFile);
                foreach (bool expired in new[] { false, true })
                {
                    if (expired)
                    {
                        // A start time 31 days before now, one day past the 30 days in the test's
                        // name, makes the second pass expired; the first pass uses whatever the
                        // fresh folder holds.
                        File.WriteAllText(RegisterFormTrial.TrialFile, DateTime.UtcNow.AddDays(-31).Ticks.ToString());
                    }
                    bool offered = false;
                    // The handler records whether Continue is visible, then leaves by Continue
                    // while the trial runs or by Exit once it has expired.
                    Editor.Answer(DialogResult.None, f =>
                    {
                        offered = DialogTests.Get<Button>(f, "btnContinue").Visible;
                        DialogTests.Get<Button>(f, expired ? "btnExit" : "btnContinue").PerformClick();
                    });
                    Assert.Equal(!expired, Validate("TimeTrial"));
                    Assert.Equal(!expired, offered);
                }
                // A key is refused: there is no licence server.
                Editor.Answer(DialogResult.Cancel, f =>
                {
                    // The OK answer is queued before Register is pressed, so the box that the
                    // press opens gets OK; the registration dialog itself is answered with Cancel.
                    Editor.Answer(DialogResult.OK);
                    DialogTests.Press(f, "Register");
                });
                Assert.False(Validate("Registration"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }

        // OutputPath "bin\x86\Debug\" must lose its last "\" for "...Debug\data" to be found missing.
        [Fact]
        public void OpenProjectFallsBackToRelease()
        {
            string project = GameProject.Make();
            // Renaming Debug to Release leaves the Debug OutputPath in the .csproj pointing at
            // nothing, so opening the project must fall back to the Release output.
            string bin = Path.Combine(Path.GetDirectoryName(project), "bin/x86/");
            Directory.Move(bin + "Debug", bin + "Release");
            Editor.AnswerFile("openFileDialog", project);
            Editor.Click("menuFileOpenProject");
            // The path is read before the shared project is opened again, so later tests start on
            // the usual project even if the assertion below fails.
            string opened = Editor.Game.CurrentProjectPath;
            Editor.AnswerFile("openFileDialog", Editor.Project);
            Editor.Click("menuFileOpenProject");
            Assert.EndsWith(@"\bin\x86\Release", opened);
        }

        [Fact]
        public void SchemaReaderListsEachComponentOnce()
        {
            string schema = Path.GetTempFileName();
            // The schema holds " A " with spaces, B, an empty Component and A again; with B
            // already in the list, the expected B, A shows that names are trimmed, the empty entry
            // is skipped and duplicates are dropped in first-seen order.
            File.WriteAllText(schema, "<Schema><Component> A </Component><Component>B</Component><Component /><Component>A</Component></Schema>");
            // The list is passed inside args, so the names the method adds can be read back from
            // args[1] afterwards.
            object[] args = { schema, new ArrayList { "B" } };
            object reader = Activator.CreateInstance(typeof(FormMain).Assembly.GetType("TorqueXBuilder3D.SchemaReader"));
            reader.GetType().GetMethod("GetComponentNames").Invoke(reader, args);
            Assert.Equal(new object[] { "B", "A" }, ((ArrayList)args[1]).ToArray());
        }
    }
}

/*
 * Drives the editor's dialogs and menu commands the way a user would, then checks the files,
 * config settings, engine objects and form state they leave behind. Most tests register an answer
 * or a callback with Editor.Answer or Editor.AnswerFile first, then click a named control. The
 * callback works on the dialog form it is given, through the helpers that find controls by name or
 * buttons by caption. Several tests change shared state: the editor's config file, the display
 * mode, environment variables and the registry. The ones that restore that state do so before or
 * after their assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RenveBex.Torque.Core;
using RenveBex.Torque.forms;
using RenveBex.Torque.Materials;
using RenveBex.Torque.T3D;
using TorqueXBuilder3D;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Putting this class in the same "Editor" collection as EngineTests stops xUnit running the
    /// two classes in parallel, since both drive the same editor.
    /// </summary>
    [Collection("Editor")]
    public class DialogTests
    {
        /// <summary>
        /// These flags reach non-public members by reflection, such as the protected OnDragDrop and
        /// the msgbox_text field.
        /// </summary>
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        private static readonly string ConfigFile = Editor.Folder + "/TorqueXBuilder3D.exe.config";

        /// <summary>
        /// This is a prefix match on the caption: it clicks the first button whose text starts with
        /// the given text, and First throws if no button matches.
        /// </summary>
        internal static void Press(Form form, string text)
        {
            Editor.Controls(form).OfType<Button>().First(b => b.Text.StartsWith(text)).PerformClick();
        }

        /// <summary>
        /// First throws if no control has the name, and the cast throws if that control is of
        /// another type.
        /// </summary>
        internal static T Get<T>(Form form, string name) where T : Control
        {
            return (T)Editor.Controls(form).First(c => c.Name == name);
        }

        private static void Select(string asset)
        {
            Editor.Do(() => Editor.Field<TreeView>("treeAssets").SelectedNode = Editor.AssetNode(asset));
        }

        /// <summary>
        /// This reads the value of settings/name from the config file. If either element is
        /// missing, Element returns null and the chained call throws.
        /// </summary>
        private static string Setting(string name)
        {
            return System.Xml.Linq.XElement.Load(ConfigFile).Element("settings").Element(name).Value;
        }

        /// <summary>
        /// GetTempFileName creates an empty file. Appending ".png" gives a second, unused path, so
        /// File.Copy does not collide with it.
        /// </summary>
        private static string Art()
        {
            string file = Path.GetTempFileName() + ".png";
            File.Copy(Editor.Folder + "/data/images/spark.png", file);
            return file;
        }

        private static string Data(string file)
        {
            return Path.GetDirectoryName(Editor.Project) + "/data/" + file;
        }

        [Fact]
        public void MaterialEditorEditsAndMakesMaterials()
        {
            // The string is discarded; only reading Editor.Project matters here, as in the other
            // tests that begin this way.
            Editor.Project.ToString();
            Exception error = null;
            // An exception raised on the UI thread while a dialog runs is caught here, so it fails
            // the test at the Assert.Null below.
            ThreadExceptionEventHandler keep = (s, e) => error = e.Exception;
            Editor.Do(() => Application.ThreadException += keep);
            // The node of a material from a loaded scene opens the editor with it, though its
            // texture is named as the engine names it, with no file behind the name.
            SimpleMaterial rock = new SimpleMaterial { Name = "Rock", TextureFilename = "data/terrains/SandDetail01", IsTranslucent = true };
            // The engine-style name is kept so the test can prove that editing the material left
            // it unchanged.
            string texture = rock.TextureFilename;
            Editor.Do(() => Editor.Form.AddMaterialNode(rock));
            // Every dialog shown is kept so the test can check afterwards that it was disposed.
            List<Form> shown = new List<Form>();
            Select("NodeMaterials_Rock");
            // Appending "2" to the name "Rock" renames the node's text to "Rock2", while the node
            // key stays NodeMaterials_Rock.
            Editor.Answer(DialogResult.None, f => { shown.Add(f); Get<TextBox>(f, "txtMaterialName").AppendText("2"); Press(f, "OK"); });
            Editor.Click("btnAddAsset");
            Select("NodeUserImage_grass.png");
            bool stayed = false;
            Editor.Answer(DialogResult.None, f =>
            {
                shown.Add(f);
                TextBox name = Get<TextBox>(f, "txtMaterialName");
                // Two OK answers are queued before the press with the spaced name "Gr ass".
                Editor.Answer(DialogResult.OK);
                name.Text = "Gr ass";
                Editor.Answer(DialogResult.OK);
                Press(f, "OK");
                // The press with "Gr ass" must not close the dialog with OK; the second press,
                // with "Grass", does close it.
                stayed = f.DialogResult != DialogResult.OK;
                name.Text = "Grass";
                Press(f, "OK");
            });
            Editor.Click("btnAddAsset");
            // The material made from the project image opens again with its preview.
            Select("NodeMaterials_Grass");
            Editor.Answer(DialogResult.None, f => Press(f, "OK"));
            Editor.Click("btnAddAsset");
            Editor.Do(() => Application.ThreadException -= keep);
            Assert.Null(error);
            // Both dialogs are let go once closed, not left to the finalizer at exit.
            Assert.Equal(new[] { true, true }, shown.Select(f => f.IsDisposed));
            Assert.Equal("Rock2", Editor.Do(() => Editor.AssetNode("NodeMaterials_Rock").Text));
            // The edited material is the one on the node, with its settings and texture.
            Assert.Same(rock, Editor.Do(() => { object tag = Editor.AssetNode("NodeMaterials_Rock").Tag; return tag.GetType().GetProperty("Data").GetValue(tag, null); }));
            Assert.True(rock.IsTranslucent);
            Assert.Equal(texture, rock.TextureFilename);
            Assert.True(stayed);
            // The material made from grass.png is expected last in the global list.
            Assert.EndsWith("grass.png", ((SimpleMaterial)GlobalValues.MaterialsList[GlobalValues.MaterialsList.Count - 1]).TextureFilename);
        }

        [Fact]
        public void ImportAndDropAddFilesToTheProject()
        {
            // clip is the PNG copied under a .gif name, and content is the project file whose
            // Include entries are checked.
            string crate = Art(), drop = Art(), clip = Path.GetTempFileName() + ".gif", content = Data("Content.contentproj");
            File.Copy(crate, clip);
            Editor.Answer(DialogResult.None, f =>
            {
                Get<ListBox>(f, "lstFiles").Items.Add(crate);
                Get<ListBox>(f, "lstFiles").Items.Add(clip);
                TreeView folders = Get<TreeView>(f, "treeFolders");
                // Both listed files are imported into the models folder, so their entries take a
                // models\ prefix.
                folders.SelectedNode = folders.Nodes["NodeRootModels"];
                Press(f, "Import");
            });
            Editor.Click("btnImportAsset");
            DragEventArgs dropped = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { drop }), 0, 0, 0, DragDropEffects.Copy, 0);
            // OnDragDrop is protected on Control, so it is invoked by reflection with a FileDrop
            // payload instead of a real drag.
            Editor.Do(() => typeof(Control).GetMethod("OnDragDrop", Any).Invoke(Editor.Form, new[] { dropped }));
            string[] names = System.Xml.Linq.XElement.Load(content).Descendants().Select(e => (string)e.Attribute("Include")).Where(n => n != null).ToArray();
            Assert.Contains(@"models\" + Path.GetFileName(crate), names);
            Assert.Contains(@"models\" + Path.GetFileName(clip), names);
            // A dropped file is entered with no folder prefix.
            Assert.Contains(Path.GetFileName(drop), names);
            // After '/' is mapped to '\', the count stays the same, so no file appears twice under
            // different separators.
            Assert.Equal(names.Length, names.Select(n => n.Replace('/', '\\')).Distinct().Count());
        }

        [Fact]
        public void AssetLibraryAddsASkyAndATerrain()
        {
            // Existing skies are marked for deletion so that the sky found afterwards is the one
            // the library adds.
            Editor.Do(() => TorqueObjectDatabase.Instance.FindObjects<Sky>().ForEach(s => s.MarkForDelete = true));
            Editor.Project.ToString();
            string listed = null;
            Editor.Answer(DialogResult.None, f =>
            {
                ComboBox category = Get<ComboBox>(f, "cboCategory");
                category.SelectedIndex = category.FindStringExact("Skies");
                ListView list = Get<ListView>(f, "lstAvailableAssets");
                listed = string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Index 1 is "Bright" in the list asserted below, which is why bright_top.jpg and
                // bright_front are expected.
                list.Items[1].Selected = true;
                // The Yes answer is queued before Add is pressed.
                Editor.Answer(DialogResult.Yes);
                Press(f, "Add");
            });
            Editor.Click("menuToolsAssetLibrary");
            Assert.Equal("Dusk Bright Night Storm Surreal Space", listed);
            Assert.True(File.Exists(Data("skies/bright_top.jpg")));
            Assert.EndsWith("bright_front", Editor.Do(() => TorqueObjectDatabase.Instance.FindObject<Sky>().Sides[0]));

            // Rolling Green Hills: its detail material names a texture the package copied.
            Editor.Do(() => TorqueObjectDatabase.Instance.FindObjects<XTerrain>().ForEach(t => t.MarkForDelete = true));
            Editor.Answer(DialogResult.None, f =>
            {
                ComboBox category = Get<ComboBox>(f, "cboCategory");
                category.SelectedIndex = category.FindStringExact("Terrains");
                Get<ListView>(f, "lstAvailableAssets").Items[1].Selected = true;
                Editor.Answer(DialogResult.Yes);
                Press(f, "Add");
            });
            Editor.Click("menuToolsAssetLibrary");
            // The added terrain's data is cast to TGETerrainData to reach the file name of its
            // detail material's texture.
            string detail = Editor.Do(() => ((DetailMaterial)((TGETerrainData)TorqueObjectDatabase.Instance.FindObject<XTerrain>().Data).DetailMaterial).TextureFilename);
            // A name such as data/terrains/SandDetail01 loses its "data/" prefix and gains ".png",
            // which gives <project>/data/terrains/SandDetail01.png.
            Assert.True(File.Exists(Data(detail.Substring("data/".Length) + ".png")));
        }

        // Gives SceneGroupName and RigidManager of the added components once ticked or unticked.
        private static object[] Components(bool tick)
        {
            // Both components are ticked or unticked by their exact full names in the dialog's
            // first checked list, and then OK is pressed.
            Editor.Answer(DialogResult.None, f =>
            {
                CheckedListBox list = Editor.Controls(f).OfType<CheckedListBox>().First();
                list.SetItemChecked(list.FindStringExact("TorqueBuilderCore.Components.SpinComponent"), tick);
                list.SetItemChecked(list.FindStringExact("TorqueBuilderCore.Components.PhysicsBodyComponent"), tick);
                Press(f, "OK");
            });
            Editor.Click("btnAddComponent");
            TorqueComponentContainer all = Editor.Game.CurrentlySelectedObject.Components;
            // Only components from the TorqueBuilderCore assembly are kept. Each yields
            // SceneGroupName, or RigidManager when its type has no SceneGroupName property. If a
            // type has neither, the call throws.
            return Enumerable.Range(0, all.GetNumComponents()).Select(all.GetComponentByIndex).Where(c => c.GetType().Assembly.GetName().Name == "TorqueBuilderCore")
                .Select(c => (c.GetType().GetProperty("SceneGroupName") ?? c.GetType().GetProperty("RigidManager")).GetValue(c, null)).ToArray();
        }

        [Fact]
        public void AddComponentAddsAndRemoves()
        {
            Editor.Project.ToString();
            Select("NodeBox");
            Editor.Click("btnAddAsset");
            TorqueObject box = Editor.Game.CurrentlySelectedObject;
            // The two added components report the group name "Box" and the database's rigid
            // collision manager, in component order.
            Assert.Equal(new object[] { "Box", TorqueObjectDatabase.Instance.FindObject<RenveBex.Torque.T3D.RigidCollision.RigidCollisionManager>() }, Components(true));
            // The object selected before components were added is no longer registered. Components
            // reads the current selection anew on each call.
            Assert.False(box.IsRegistered);
            // Unticking two neighbouring components removes both.
            Assert.Empty(Components(false));
        }

        [Fact]
        public void ScreenCaptureWritesAnImage()
        {
            // A name typed without a folder is saved in the project's folder.
            string name = "shot" + Path.GetRandomFileName() + ".jpg", folder = Path.GetDirectoryName(Editor.Project);
            // A bare file name with no folder is given to the save dialog.
            Editor.AnswerFile("saveFileDialog", name);
            Editor.Click("btnScreenCapture");
            // FromFile throws if the file is missing or is not an image. Dispose releases the file
            // so it is not left locked.
            System.Drawing.Image.FromFile(folder + "/" + name).Dispose();
        }

        [Fact]
        public void PreferencesAreSavedAndApplied()
        {
            // The config text is saved and written back before the asserts, so a failed assert
            // cannot leave 16:9 in the config.
            string config = File.ReadAllText(ConfigFile);
            Editor.Answer(DialogResult.None, f => { Get<ComboBox>(f, "cboAspectRatio").SelectedItem = "16:9"; Press(f, "OK"); });
            Editor.Click("menuEditPreferences");
            string saved = Setting("aspectratio");
            File.WriteAllText(ConfigFile, config);
            Assert.Equal("16:9", saved);
            Assert.Equal(FormMain.DisplayScaleMode.Display_16x9, Editor.Form.DisplayMode);
            // The display mode is put back to 4:3 for the tests that follow.
            Editor.Do(() => Editor.Form.DisplayMode = FormMain.DisplayScaleMode.Display_4x3);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            string text = null;
            // The text of every control is joined, so the version may appear on any label.
            Editor.Answer(DialogResult.OK, f => text = string.Join(" ", Editor.Controls(f).Select(c => c.Text)));
            Editor.Click("menuHelpAbout");
            Assert.Contains("Version 1.0.0", text);
        }

        // Close saves "show at startup", which the first scene's load reads.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StartPageShowsAtStartWhenSet(bool show)
        {
            Editor.Click("menuProjectStartPage");
            Editor.Do(() =>
            {
                // Single requires exactly one start page to be open. It is found through OpenForms
                // because the menu does not show it as a modal dialog.
                Form page = Application.OpenForms.OfType<FormStartup>().Single();
                Get<CheckBox>(page, "chkShow").Checked = show;
                Press(page, "Close");
                // Close writes the checkbox to the config as "Yes" or "No".
                Assert.Equal(show ? "Yes" : "No", Setting("showstartup"));
                Editor.Form.BlankLevelLoaded();
                // SingleOrDefault gives null when loading the blank level did not open the page. A
                // page that did open is closed, so later tests start without one.
                page = Application.OpenForms.OfType<FormStartup>().SingleOrDefault();
                page?.Close();
                Assert.Equal(show, page != null);
            });
        }

        [Fact]
        public void PluginsAreAddedAndRemoved()
        {
            // The editor's private plugin list is read directly so its count can be taken after
            // each step.
            System.Collections.ArrayList plugins = Editor.Field<System.Collections.ArrayList>("_plugins");
            string counts = "";
            Editor.Answer(DialogResult.None, f =>
            {
                Get<TextBox>(f, "txtLocation").Text = Editor.Folder + "/TorqueBuilderCore.dll";
                Get<ComboBox>(f, "cboTypeName").Text = "TorqueBuilderCore.Components.SpinComponent";
                Press(f, "Add");
                counts += plugins.Count;
                Get<ListView>(f, "lstPlugins").Items[0].Selected = true;
                Press(f, "Remove");
                counts += plugins.Count;
                Press(f, "Close");
            });
            Editor.Click("menuToolsManagePlugins");
            // "10" is the count after Add (1) followed by the count after Remove (0).
            Assert.Equal("10", counts);
        }

        [Fact]
        public void ObjectTypesEditedWithOkAreShownAgainAndSavedAndCancelKeepsThem()
        {
            // A random name keeps each saved scene separate from the others.
            string file = Data("levels/types" + Path.GetRandomFileName() + ".txscene"), shown = null;
            Editor.Answer(DialogResult.None, f =>
            {
                ListBox list = Get<ListBox>(f, "lstTypes");
                foreach (string type in new[] { "Minion", "Boss" })
                {
                    Get<TextBox>(f, "txtName").Text = type;
                    Press(f, "Add");
                }
                // Minion is removed after both types are added, so OK should keep only Boss.
                list.SelectedIndex = list.FindStringExact("Minion");
                Press(f, "Remove");
                Press(f, "OK");
            });
            Editor.Click("menuProjectObjectTypes");
            Editor.Answer(DialogResult.None, f =>
            {
                shown = string.Join(" ", Get<ListBox>(f, "lstTypes").Items.Cast<object>());
                Get<TextBox>(f, "txtName").Text = "Ghost";
                Press(f, "Add");
                // Ghost is added and then cancelled. The exact match against the saved scene below
                // shows that Cancel dropped it.
                Press(f, "Cancel");
            });
            Editor.Click("menuProjectObjectTypes");
            Editor.AnswerFile("saveFileDialog", file);
            Editor.Click("menuFileSaveSceneAs");
            Assert.EndsWith("Boss", shown);
            Assert.DoesNotContain("Minion", shown.Split(' '));
            // The ObjectTypes element of the saved scene must list exactly the types the dialog
            // showed when reopened.
            Assert.Equal(shown, string.Join(" ", System.Xml.Linq.XElement.Load(file).Element("ObjectTypes").Elements().Select(e => e.Value)));
        }

        [Fact]
        public void RunShowsTheBuildErrors()
        {
            Editor.Project.ToString();
            string shown = null;
            // The message text is read from the message form's private msgbox_text field.
            Editor.Answer(DialogResult.OK, f => shown = (string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
            Editor.Click("menuProjectRun");
            Assert.Contains("ship.dts: no importer", shown);
        }

        [Fact]
        public void NewProjectStartsTheIde()
        {
            string log = Path.GetTempFileName();
            // The trailing slash matters because the path is stored as InstallDir and later joined
            // with "devenv.exe".
            string ide = Path.GetFullPath(Editor.Folder + "/../../../../stubs/devenv/bin/Debug/net48") + "/";
            // Mono keeps the registry where MONO_REGISTRY_PATH says when first used; the started
            // runtime logs the assemblies it loads into the file MONO_LOG_DEST names.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", log + ".registry");
            Environment.SetEnvironmentVariable("MONO_LOG_DEST", log);
            // Only assembly loads are logged, at info level, so the log names the executable the
            // started runtime loads.
            Environment.SetEnvironmentVariable("MONO_LOG_MASK", "asm");
            Environment.SetEnvironmentVariable("MONO_LOG_LEVEL", "info");
            // With no IDE registered, the user is told.
            string caption = null;
            Editor.Answer(DialogResult.OK, f => caption = f.Text);
            Editor.Click("menuFileNewProject");
            Assert.Equal("Unable to Create Project", caption);
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\VisualStudio\9.0").SetValue("InstallDir", ide);
            Editor.Click("menuFileNewProject");
            // The log level is cleared after the launch, so processes started later do not log.
            Environment.SetEnvironmentVariable("MONO_LOG_LEVEL", null);
            // The IDE runs as a separate process and its log may arrive late, so the log is polled
            // 100 times at 100 ms, about 10 s in all.
            for (int i = 0; i < 100 && !File.ReadAllText(log).Contains("devenv.exe"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains(ide + "devenv.exe", File.ReadAllText(log));
        }

        [Fact]
        public void SchemaChangeReloadsTheProject()
        {
            string schema = Path.GetDirectoryName(Editor.Project) + "/myschema.txschema";
            // The title is cleared so that the "*Untitled" checked at the end can only come from
            // the reload.
            Editor.Do(() => Editor.Form.Text = "");
            Editor.Form._isSceneSaved = true;
            // Changes within 3 s of the start or the last change are passed over.
            Thread.Sleep(3100);
            // Writing a schema file into the project folder is the change that should trigger the
            // prompt.
            File.WriteAllText(schema, "<Schema />");
            Form prompt = null;
            // Up to 50 rounds of 10 frames are run, looking for the most recent visible modal
            // form.
            for (int i = 0; i < 50 && prompt == null; i++)
            {
                Editor.Frames(10);
                prompt = Editor.Do(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible));
            }
            string text = prompt?.Text;
            // If no prompt appeared, a throwaway form takes the result, so this line does not
            // throw and the assert reports the missing prompt.
            Editor.Do(() => (prompt ?? new Form()).DialogResult = DialogResult.Yes);
            Editor.Frames(25);
            Assert.Equal("Project Change Detected", text);
            Assert.StartsWith("*Untitled", Editor.Do(() => Editor.Form.Text));
        }
    }
}

/*
 * UI tests that drive one shared editor window and check the state behind it. Private event
 * handlers and gizmo methods are reached by reflection and invoked directly. Key presses are
 * simulated by focusing the window through X11 and then raising key-down and key-up. Tests assert
 * on the gizmo modes, the camera speed, the saved dock layout, the toolbar geometry and the XML
 * scene view. The exit test runs in its own collection, which the orderer places last; it closes
 * the editor and checks what was written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using DevComponents.DotNetBar;
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D;
using TorqueXBuilder3D;
using Xunit;
using Xunit.Abstractions;
using Matrix = Microsoft.Xna.Framework.Matrix;
using Ray = Microsoft.Xna.Framework.Ray;
using Vector3 = Microsoft.Xna.Framework.Vector3;
using static Tests.Editor;
using static TorqueXBuilder3D.TransformationMode;

[assembly: TestCollectionOrderer("Tests.ExitLast", "Tests")]

namespace Tests
{
    // Runs the "Exit" collection last: it closes the shared editor.
    public class ExitLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> all)
        {
            // OrderBy on a bool puts false before true, and the sort is stable, so the other
            // collections keep their order and "Exit" moves to the end.
            return all.OrderBy(c => c.DisplayName == "Exit");
        }
    }

    [Collection("Editor")]
    public class ViewTests
    {
        [DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr w, int revert, IntPtr time);

        /// <summary>
        /// Looks up a non-public instance method by name and invokes it with the given arguments; a
        /// name that does not exist gives a null method and so a NullReferenceException.
        /// </summary>
        private static void Raise(object target, string method, params object[] args)
        {
            Do(() => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args));
        }

        // Focuses the window as a window manager does on a click, then holds the key.
        private static void Key(Keys key)
        {
            // The X11 display handle is a private static field of the Mono WinForms X11 backend,
            // so it is read by reflection.
            Do(() => XSetInputFocus((IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), Editor.Form.Handle, 2, IntPtr.Zero));
            Frames(3);
            // Key-down and key-up are raised separately, with frames between them, so the form's
            // handlers see a complete press.
            Raise(Editor.Form, "OnKeyDown", new KeyEventArgs(key));
            Frames(3);
            Raise(Editor.Form, "OnKeyUp", new KeyEventArgs(key));
            Frames(3);
        }

        private static void Tab(string text)
        {
            Control c = Field<Control>("bar1");
            // Clicks the tab-strip item whose text matches exactly; First throws if no item has
            // that text.
            Do(() => c.Controls.OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick());
        }

        [Fact]
        public void GizmoModesSpacesAndUndoRedoOfADrag()
        {
            Manipulator g = Do(() => { Game.CreateBox(); return Game.Gizmo; });
            TransformationMode t = TranslationAxis | TranslationPlane;
            // Pairs of an action and the EnabledModes expected after it: a string is a button to
            // click and a Keys value is a key to press. For example, D3 pressed after Rotate gives
            // ScaleAxis.
            object[] steps = { "btnRotate", Rotation, Keys.D3, ScaleAxis, "btnTranslate", t, Keys.D2, Rotation, "btnScale", ScaleAxis, Keys.D1, t };
            for (int i = 0; i < steps.Length; i += 2)
            {
                if (steps[i] is string)
                    Click((string)steps[i]);
                else
                    Key((Keys)steps[i]);
                // The check runs after every step, so each button and key is tested starting from
                // a different previous mode.
                Assert.Equal(steps[i + 1], g.EnabledModes);
            }
            Click("btnLocalSpace");
            Assert.Equal(VectorSpace.Local, g.VectorSpace);
            Click("btnWorldSpace");
            Assert.Equal(VectorSpace.World, g.VectorSpace);

            // A press on the X handle (1.5 long 10 units off) dragged 3 along X in one frame.
            Vector3 a = Do(() => g.Transform.Position = Matrix.Invert(Game.Camera.ViewMatrix).Translation + new Vector3(0, 10, 0)), b = a + new Vector3(3, 0, 0);
            // Both rays start 0.5 along X and 5 above the gizmo and point down -Z, so they hit the
            // X handle. The second ray is shifted 3 along X, so the drag moves the gizmo from a to
            // b.
            Do(() => { Raise(g, "BeginDrag", new Ray(a + new Vector3(0.5f, 0, 5), -Vector3.UnitZ)); Raise(g, "Drag", new Ray(b + new Vector3(0.5f, 0, 5), -Vector3.UnitZ)); });
            Assert.Equal(b, g.Transform.Position);
            // Undo returning to a and redo returning to b show that the begin and drag were
            // recorded as one action.
            Click("btnUndoAction");
            Assert.Equal(a, g.Transform.Position);
            Click("btnRedoAction");
            Assert.Equal(b, g.Transform.Position);
        }

        [Fact]
        public void ViewportMouseEnablesCameraAndSetsSpeed()
        {
            string project = Project;
            Control panel = Field<Control>("panelViewport");
            Raise(panel, "OnMouseLeave", EventArgs.Empty);
            Assert.False(Game.Camera.Enabled);
            Raise(panel, "OnMouseEnter", EventArgs.Empty);
            Assert.True(Game.Camera.Enabled);
            // A slider value of 15 gives a speed of 1.5, a factor of one tenth.
            Do(() => Field<SliderItem>("sliderViewportMoveSpeed").Value = 15);
            Assert.Equal(1.5f, Game.Camera.CameraMoveSpeed);
            DesignerCameraInputComponent copy = new DesignerCameraInputComponent();
            Game.Camera.CopyTo(copy);
            Assert.Equal(1.5f, copy.CameraMoveSpeed);
            // Traced: Add raises 1.5 to 2.5, and Subtract lowers it to 1.5 and then 0.5. A further
            // Subtract steps by 0.1 to 0.4, and Add from 0.4 gives 0.5.
            object[] steps = { Keys.Add, 2.5f, Keys.Subtract, 1.5f, Keys.Subtract, 0.5f, Keys.Subtract, 0.4f, Keys.Add, 0.5f };
            for (int i = 0; i < steps.Length; i += 2)
            {
                Key((Keys)steps[i]);
                // Compared to 4 decimal places, because steps of 0.1 do not add up exactly in
                // float.
                Assert.Equal((float)steps[i + 1], Game.Camera.CameraMoveSpeed, 4);
            }
        }

        [Fact]
        public void ViewMenuTogglesAPaneAndTheLayoutIsSavedAndLoaded()
        {
            DockContainerItem pane = Field<DockContainerItem>("dockContainerAssets");
            ButtonItem item = Field<ButtonItem>("menuViewShowAssets");
            // Joins pane visibility and the menu check into one string, so a single assertion
            // checks that the two agree.
            Func<string> state = () => Do(() => pane.Visible + " " + item.Checked);
            Click("menuViewShowAssets");
            Assert.Equal("False False", state());
            // The closing handler saves the layout while the Assets pane is hidden. The pane is
            // then shown, and the load handler must hide it again from the saved file.
            Raise(Editor.Form, "FormMain_FormClosing", Editor.Form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Click("menuViewShowAssets");
            Assert.Equal("True True", state());
            Raise(Editor.Form, "FormMain_Load", Editor.Form, EventArgs.Empty);
            Assert.Equal("False False", state());
            Click("menuViewShowAssets");
            // Shows the pane again and deletes the saved layout, so no hidden-pane layout is left
            // behind.
            File.Delete(Folder + "/Layout.prefs");
        }

        // The viewport toolbar, laid out while its pane is hidden, comes back with no item over another.
        [Fact]
        public void ViewportToolbarShownAgainKeepsItsItemsApart()
        {
            ToolStrip strip = Field<Control>("barViewportToolbar").Controls.OfType<ToolStrip>().First();
            Click("menuViewShowSceneView");
            Do(() => Editor.Form.ShowLargeToolbar(true));
            // The large toolbar is switched on while the scene view is hidden, so the viewport
            // toolbar is laid out while invisible and then shown.
            Click("menuViewShowSceneView");
            List<ToolStripItem> main = Do(() => strip.Items.Cast<ToolStripItem>().Where(i => i.Placement == ToolStripItemPlacement.Main).ToList());
            // Only items placed on the main strip are compared, pair by pair; overflow items have
            // no bounds to compare.
            Assert.DoesNotContain(main, a => main.Any(b => a != b && a.Bounds.IntersectsWith(b.Bounds)));
        }

        [Fact]
        public void XmlViewShowsCommitsFindsUndoesRedoes()
        {
            string project = Project, name = Do(() => { Game.CreateBox(); return Game.CurrentlySelectedObject.Name; });
            RichTextBox xml = Field<RichTextBox>("xmlEditor");
            // Opening the Scene Data tab fills the XML editor, whose text is read before returning
            // to Scene View.
            Tab("Scene Data");
            string shown = Do(() => xml.Text);
            Tab("Scene View");
            // The search starts at the box's own element. Adding 6, the length of "<Size>", gives
            // the first value character, and the 5 characters "2 2 2" are replaced.
            int at = shown.IndexOf("<Size>2 2 2</Size>", shown.IndexOf("name=\"" + name + "\"")) + 6;
            string edited = Do(() => { xml.Select(at, 5); xml.SelectedText = "7 7 7"; return xml.Text; });
            Click("btnUndo");
            Assert.Equal(shown, Do(() => xml.Text));
            Click("btnRedo");
            Assert.Equal(edited, Do(() => xml.Text));
            // The caret is put at 0, so the search starts at the top and finds the edited size
            // first.
            Do(() => { xml.Select(0, 0); Field<TextBoxItem>("txtQuickFind").Text = "7 7 7"; });
            Click("btnQuickFind");
            Assert.Equal(new[] { at, 5 }, Do(() => new[] { xml.SelectionStart, xml.SelectionLength }));
            // Adding 10, the length of "<Position>", gives the start of the value, which runs up
            // to "</Position>".
            int position = edited.IndexOf("<Position>", edited.IndexOf("name=\"" + name + "\"")) + 10;
            Do(() => { xml.Select(position, edited.IndexOf("</Position>", position) - position); xml.SelectedText = "1 2 3"; });
            Click("btnCommit");
            TorqueObject box = Do(() => TorqueObjectDatabase.Instance.FindObject<TorqueObject>(name));
            Assert.Equal(new Vector3(7), box.Components.FindComponent<T3DBox>().Size);
            Assert.Equal(new Vector3(1, 2, 3), box.Components.FindComponent<T3DSceneComponent>().Position);
        }
    }

    [CollectionDefinition("Exit")]
    public class ExitCollection
    {
    }

    [Collection("Exit")]
    public class ExitTests
    {
        [Fact]
        public void ExitAsksClosesSavesAndEndsTheLoop()
        {
            string project = Project, prefs = Folder + "/Layout.prefs", title = null;
            File.Delete(prefs);
            var ended = new System.Threading.ManualResetEventSlim();
            Game.Exiting += (s, e) => ended.Set();
            Do(() => Field<TreeView>("treeAssets").SelectedNode = AssetNode("NodeBox"));
            Click("btnAddAsset");
            // Alternates the width between 1000 and 1010 with a height of 700, so the size always
            // differs from the last one saved.
            var size = Do(() => Editor.Form.Size = new System.Drawing.Size(Editor.Form.Width == 1000 ? 1010 : 1000, 700));

            // Answers No to the confirmation dialog and records its title.
            Answer(DialogResult.No, f => title = f.Text);
            Click("menuFileExit");
            // Waits up to 10 seconds for the game loop's Exiting event.
            Assert.True(ended.Wait(10000));
            Assert.Equal("Warning", title);
            // The saved width and height are read from the settings element of the application's
            // config file.
            XElement settings = XDocument.Load(Folder + "/TorqueXBuilder3D.exe.config").Root.Element("settings");
            Assert.Equal(size.Width + " " + size.Height, settings.Element("width").Value + " " + settings.Element("height").Value);
            Assert.Contains("dockContainerAssets", File.ReadAllText(prefs));
        }
    }
}

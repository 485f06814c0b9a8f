/*
 * Checks the editor's state just after it starts, and how the window's Load and Shown handlers
 * place the viewport and the game window; the tests call those handlers directly by reflection on
 * the window thread. The viewport's screen position is found by adding control locations up to the
 * form and converting the sum with PointToScreen.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RenveBex.Torque.GFX;
using TorqueXBuilder3D;
using Xunit;

namespace Tests
{
    [Collection("Editor")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheEmptySceneWithoutTheCameraAndTheAssetBranches()
        {
            TreeView scene = Editor.Field<TreeView>("treeSceneGraph");
            TreeView assets = Editor.Field<TreeView>("treeAssets");
            Editor.Do(() =>
            {
                Assert.True(Editor.Form.Visible);
                // Only the top nodes and their direct children are searched for a Camera entry.
                Assert.DoesNotContain(scene.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Concat(new[] { n })), n => n.Text.Contains("Camera"));
                Assert.NotNull(assets.Nodes["NodeArtAssets"]);
                Assert.NotNull(assets.Nodes["NodeSceneObjects"]);
                // Find with true searches every level, so Single shows that the sounds branch
                // appears once in the whole tree.
                Assert.Single(assets.Nodes.Find("NodeSounds", true));
            });
            // The status text is checked only after ten frames of the game loop have run.
            Editor.Frames(10);
            Assert.StartsWith("Camera Position:", Editor.Do(() => Editor.Form.StatusText.Text));
        }

        // The window's load sizes the viewport to the saved aspect ratio and lays the game window on it
        // (two ratios, so that one differs from the size the viewport had before).
        [Theory]
        [InlineData(FormMain.DisplayScaleMode.Display_16x9, 16f / 9)]
        [InlineData(FormMain.DisplayScaleMode.Display_4x3, 4f / 3)]
        public void LoadSizesTheViewportToTheAspectRatioUnderTheGameWindow(FormMain.DisplayScaleMode mode, float ratio)
        {
            Control panel = Editor.Field<Control>("panelViewport");
            Editor.Do(() =>
            {
                // The mode is set before FormMain_Load is called, so the load sizes the viewport
                // for it.
                Editor.Form.DisplayMode = mode;
                typeof(FormMain).GetMethod("FormMain_Load", DialogTests.Any).Invoke(Editor.Form, new object[] { Editor.Form, System.EventArgs.Empty });
                Point at = Point.Empty;
                // Adds each control's location from the panel up to the form; for example, a panel
                // at 5,5 inside a container at 10,40 gives 15,45, which PointToScreen then turns
                // into screen coordinates.
                for (Control c = panel; c != Editor.Form; c = c.Parent)
                {
                    at.Offset(c.Location);
                }
                at = Editor.Form.PointToScreen(at);
                // The mode goes back to 4:3 before the asserts, so a failing check does not leave
                // 16:9 set for later tests.
                Editor.Form.DisplayMode = FormMain.DisplayScaleMode.Display_4x3;
                // The ratio is compared to one decimal place: about 1.78 for 16:9 and 1.33 for
                // 4:3.
                Assert.Equal(ratio, (float)panel.Width / panel.Height, 1);
                // The graphics device's viewport must match the panel's size in pixels.
                Assert.Equal(panel.Size, new Size(GFXDevice.Instance.Device.Viewport.Width, GFXDevice.Instance.Device.Viewport.Height));
                Assert.Equal(at, Editor.Game.XnaGameForm.Location);
                Assert.Equal(at, panel.PointToScreen(Point.Empty));
            });
        }

        // Once the window is on screen, the game window, where the mouse is read, is laid on the viewport again.
        [Fact]
        public void ShownLaysTheGameWindowOnTheViewport()
        {
            Control panel = Editor.Field<Control>("panelViewport");
            Editor.Do(() =>
            {
                // The game window is moved away first, so the check below proves that OnShown
                // moved it back.
                Editor.Game.XnaGameForm.Location = Point.Empty;
                // OnShown is the protected Form method that raises Shown, so it is invoked by
                // reflection with empty event arguments.
                typeof(Form).GetMethod("OnShown", DialogTests.Any).Invoke(Editor.Form, new object[] { System.EventArgs.Empty });
                Assert.Equal(panel.PointToScreen(Point.Empty), Editor.Game.XnaGameForm.Location);
            });
        }
    }
}

/*
 * Opens the shared editor project again through the File menu and checks that the asset tree is
 * filled from its content project and that scene saving is enabled. The Editor collection keeps
 * xUnit from running these tests in parallel with the other tests that drive the same editor.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    [Collection("Editor")]
    public class ProjectTests
    {
        [Fact]
        public void OpenProjectFillsTheAssetTreeFromTheContentProject()
        {
            string project = Editor.Project;
            // Opening it again lists each asset once.
            Editor.AnswerFile("openFileDialog", project);
            Editor.Click("menuFileOpenProject");
            Editor.Do(() =>
            {
                Assert.Contains(Editor.Nodes(Editor.AssetNode("NodeRootModels").Nodes), n => n.Text == "ship.dts");
                Assert.Contains(Editor.Nodes(Editor.AssetNode("NodeImages").Nodes), n => n.Text == "grass.png");
                // Single, unlike the Contains checks above it, fails if opening the project again
                // listed the sound twice.
                Assert.Single(Editor.Nodes(Editor.AssetNode("NodeSounds").Nodes), n => n.Text == "boom.wav");
                Assert.True(Editor.Field<DevComponents.DotNetBar.ButtonItem>("menuFileSaveScene").Enabled);
            });
        }
    }
}

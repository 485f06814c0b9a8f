using System.Linq;
using System.Windows.Forms;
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
                Assert.DoesNotContain(scene.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>().Concat(new[] { n })), n => n.Text.Contains("Camera"));
                Assert.NotNull(assets.Nodes["NodeArtAssets"]);
                Assert.NotNull(assets.Nodes["NodeSceneObjects"]);
                Assert.Single(assets.Nodes.Find("NodeSounds", true));
            });
            Editor.Frames(10);
            Assert.StartsWith("Camera Position:", Editor.Do(() => Editor.Form.StatusText.Text));
        }
    }
}

/*
 * Drives scene editing in the editor as a user would: each step runs on the window thread through
 * Editor.Do, Prompt answers message boxes with a polling timer, and Activate and Add add items
 * from the asset tree. Describe turns each explorer entry's object, with its properties,
 * components and materials, into text by reflection, so that whole scenes can be compared. The
 * viewport tests move the real pointer with xdotool and wait a few frames for the camera to read
 * it. Tests that switch panes switch back to the assets pane when they end.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.T3D;
using Xunit;

namespace Tests
{
    [Collection("Editor")]
    public class SceneTests
    {
        // Every test starts on a new scene of the opened project (answering No to saving the last one).
        public SceneTests()
        {
            // Root is the folder of the shared project; the tests check and delete files under its
            // data folder.
            Root = Path.GetDirectoryName(Editor.Project);
            Prompt(DialogResult.No, () => Editor.Click("menuFileNewScene"));
        }

        private readonly string Root;

        private static TreeView Scene
        {
            get { return Editor.Field<TreeView>("treeSceneGraph"); }
        }

        // Runs a user step on the window thread and answers the message box it opens, if any, with result;
        // gives that box's caption.
        private static string Prompt(DialogResult result, Action step)
        {
            // caption is set by the timer callback on the window thread, so once Editor.Do returns
            // it holds the text of the last box the timer answered.
            string caption = null;
            Editor.Do(() =>
            {
                // A Windows Forms timer ticks through the window's message loop, so it still fires
                // while step waits inside a modal message box; every 100 ms it looks for a box,
                // records the box's text and closes it by setting DialogResult.
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    // LastOrDefault picks the most recently opened visible form whose type name
                    // contains MessageBox; if step opens no box, caption stays null, which some
                    // tests assert.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().FullName.Contains("MessageBox"));
                    if (box != null)
                    {
                        caption = box.Text;
                        box.DialogResult = result;
                    }
                };
                timer.Start();
                step();
                // The timer is disposed once step returns, so it does not answer boxes that later
                // steps open.
                timer.Dispose();
            });
            return caption;
        }

        // Selects the asset tree item (ship.dts under a models root or folder) and clicks Add, as the user does.
        private static void Activate(string node)
        {
            // Node names starting with NodeRoot or node_ are model roots or folders, so their
            // ship.dts child is selected; any other name is itself the item to add. For example,
            // "node_dynamicmodel_boats" selects the ship.dts in boats, and "NodeBox" selects the
            // box item.
            TreeNode item = node.StartsWith("NodeRoot") || node.StartsWith("node_") ? Editor.AssetNode(node).Nodes.Cast<TreeNode>().First(n => n.Text == "ship.dts") : Editor.AssetNode(node);
            Editor.Field<TreeView>("treeAssets").SelectedNode = item;
            Editor.Click("btnAddAsset");
        }

        // Adds the item, answering Yes to replacing one that exists; gives the selected scene object.
        private static TorqueObject Add(string node)
        {
            // The new object is read as the current selection, which adding changes to it.
            Prompt(DialogResult.Yes, () => Activate(node));
            return Editor.Game.CurrentlySelectedObject;
        }

        // Shows the tab of a docked pane, as the user clicks it.
        private static void ShowPane(string pane)
        {
            Editor.Do(() => Editor.Field<Bar>("barDockingContainer").SelectedDockContainerItem = Editor.Field<DockContainerItem>(pane));
        }

        private static T Get<T>(TorqueObject obj) where T : class
        {
            return obj.Components.FindComponent<T>();
        }

        private static bool Shown(TorqueObject obj)
        {
            // An object counts as shown only if exactly one explorer node, searched at every
            // level, has its name and the object is still registered.
            return Editor.Do(() => Scene.Nodes.Find(obj.Name, true).Length == 1 && obj.IsRegistered);
        }

        private static object Grid
        {
            get { return Editor.Do(() => Editor.Field<PropertyGrid>("propertyGrid").SelectedObject); }
        }

        private static Vector3 CameraPosition
        {
            // The camera's position comes from the scene component of the camera's owner; the
            // tests compare it with positions that are moved to the camera or pasted there.
            get { return Get<T3DSceneComponent>(Editor.Game.Camera.Owner).Position; }
        }

        // The objects of the scene explorer with their values and their components' and materials' values.
        private static string Describe()
        {
            // Sorting the strings for each object makes the result independent of the explorer's
            // order, so a scene saved and opened again compares equal when the same objects and
            // values come back.
            return Editor.Do(() => string.Join("\n", Editor.Nodes(Scene.Nodes).Select(n => Values(TorqueObjectDatabase.Instance.FindObject(n.Name), 0)).OrderBy(s => s)));
        }

        private static string Values(object o, int depth)
        {
            // Null, strings and value types print through ToString; past depth 6 any object also
            // prints through ToString, which ends the walk in deep or cyclic object graphs.
            if (o == null || o is string || o.GetType().IsValueType || depth > 6)
            {
                return "" + o;
            }
            // A nested TorqueObject, such as a component's owner or a manager it refers to, prints
            // only its name; only the object at depth 0 is expanded.
            if (o is TorqueObject && depth > 0)
            {
                return ((TorqueObject)o).Name;
            }
            // A collection prints as its items' values in brackets, separated by commas, one level
            // deeper; strings were handled above, so they are not split into characters.
            if (o is IEnumerable)
            {
                return "[" + string.Join(",", ((IEnumerable)o).Cast<object>().Select(i => Values(i, depth + 1))) + "]";
            }
            TorqueObject obj = o as TorqueObject;
            // Any other object prints as TypeName{Prop=value ...}, taking public properties
            // without an index that can be set, or every such property for components, or any
            // property of a list type; for a TorqueObject, its components' values taken by index
            // follow the braces.
            return o.GetType().Name + "{" + string.Join(" ", o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && (p.GetSetMethod() != null || o is TorqueComponent || typeof(IList).IsAssignableFrom(p.PropertyType)))
                .Select(p => p.Name + "=" + Values(p.GetValue(o, null), depth + 1))) + "}"
                + (obj == null ? "" : Values(Enumerable.Range(0, obj.Components.GetNumComponents()).Select(i => obj.Components.GetComponentByIndex(i)).ToList(), depth + 1));
        }

        [Fact]
        public void NewSceneAsksToSaveThenEmptiesTheScene()
        {
            TorqueObject box = Add("NodeBox");
            // Cancel on the save question must leave the scene as it was, with the box still
            // listed and registered.
            Assert.Equal("Warning", Prompt(DialogResult.Cancel, () => Editor.Click("menuFileNewScene")));
            Assert.True(Shown(box));
            Prompt(DialogResult.No, () => Editor.Click("menuFileNewScene"));
            Assert.False(box.IsRegistered);
            // After No, the explorer holds only these two top nodes in this order, while the
            // camera, which is not listed, stays registered.
            Assert.Equal(new[] { "SceneGraph", "RigidManager" }, Editor.Do(() => Scene.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray()));
            Assert.True(Editor.Game.Camera.Owner.IsRegistered);
        }

        [Fact]
        public void SaveAsThenOpenGivesBackTheObjectsComponentsValuesAndMaterials()
        {
            TorqueObject box = Add("NodeBox");
            // Size gets a distinct value so Describe can show whether it survives the save.
            Editor.Do(() => Get<T3DBox>(box).Size = new Vector3(1, 2, 3));
            // One item of each kind (terrain, point light, trigger, sun, sky and a dynamic model),
            // so the round trip covers their components and materials.
            foreach (string node in new[] { "nodeTerrain", "NodePointLight", "nodeTrigger", "nodeSun", "nodeSkyDusk", "NodeRootDynamicModels" })
            {
                Add(node);
            }
            string before = Describe();
            // A random file name under data\levels keeps a run from reading a scene file left by
            // an earlier run.
            string file = Path.Combine(Root, "data", "levels", "saved" + Path.GetRandomFileName() + ".txscene");
            Editor.AnswerFile("saveFileDialog", file);
            Editor.Click("menuFileSaveSceneAs");
            Prompt(DialogResult.No, () => Editor.Click("menuFileNewScene"));
            // Guards that the final comparison means something: the new scene must describe
            // differently before the file is opened.
            Assert.NotEqual(before, Describe());
            Editor.AnswerFile("openFileDialog", file);
            Editor.Click("menuFileOpenScene");
            Assert.Equal(before, Describe());
            XTerrain terrain = TorqueObjectDatabase.Instance.FindObject<XTerrain>();
            // After opening, the terrain's detail material must be one of the materials listed in
            // the asset tree, compared through the Data property of each node's Tag.
            Assert.Contains(((TGETerrainData)terrain.Data).DetailMaterial, Editor.Do(() => Editor.AssetNode("NodeMaterials").Nodes.Cast<TreeNode>().Select(n => n.Tag.GetType().GetProperty("Data").GetValue(n.Tag, null)).ToList()));

            // Save writes to the scene's file without asking.
            box = TorqueObjectDatabase.Instance.FindObject<TorqueObject>(box.Name);
            // The box was looked up by name again above because opening the scene created new
            // objects; this new position is what the plain Save must write.
            Editor.Do(() => Get<T3DSceneComponent>(box).Position = new Vector3(7, 8, 9));
            // A null caption means Save opened no box at all.
            Assert.Null(Prompt(DialogResult.Cancel, () => Editor.Click("menuFileSaveScene")));
            Prompt(DialogResult.No, () => Editor.Click("menuFileNewScene"));
            Editor.AnswerFile("openFileDialog", file);
            Editor.Click("menuFileOpenScene");
            Assert.Equal(new Vector3(7, 8, 9), Get<T3DSceneComponent>(TorqueObjectDatabase.Instance.FindObject<TorqueObject>(box.Name)).Position);

            // Save after New Scene does not write over the scene opened before.
            string saved = File.ReadAllText(file);
            Prompt(DialogResult.No, () => Editor.Click("menuFileNewScene"));
            Editor.Click("menuFileSaveScene");
            Assert.Equal(saved, File.ReadAllText(file));
        }

        [Fact]
        public void OpenSceneSaysWhenTheFileIsNoScene()
        {
            string file = Path.Combine(Root, "data", "levels", "broken.txscene");
            // An unclosed root element is not well-formed XML, so loading fails and the editor
            // shows its error box, whose caption is checked.
            File.WriteAllText(file, "<TorqueSceneData>");
            Editor.AnswerFile("openFileDialog", file);
            Assert.Equal("Unable to Open Scene", Prompt(DialogResult.OK, () => Editor.Click("menuFileOpenScene")));
            Prompt(DialogResult.No, () => Editor.Click("menuFileNewScene"));
        }

        /// <summary>
        /// Models from the models root get the static render component and an immovable rigid body;
        /// models from the dynamic root or its boats folder get the movable kind, and the boats
        /// case checks that the shape path keeps the subfolder.
        /// </summary>
        [Theory]
        [InlineData("NodeRootModels", typeof(T3DStaticTSRenderComponent), @"\data\models\ship.dts")]
        [InlineData("NodeRootDynamicModels", typeof(T3DTSRenderComponent), @"\data\models\ship.dts")]
        [InlineData("node_dynamicmodel_boats", typeof(T3DTSRenderComponent), @"\data\models\boats\ship.dts")]
        public void AddModelMakesAStaticOrDynamicShape(string root, Type render, string shape)
        {
            TorqueObject ship = Add(root);
            T3DRigidComponent rigid = Get<T3DRigidComponent>(ship);
            // ShapeName is read through the expected type's property by reflection, so one line
            // works for both kinds of render component.
            Assert.EndsWith(shape, (string)render.GetProperty("ShapeName").GetValue(ship.Components.FindComponent<T3DRenderComponent>(), null));
            Assert.IsType(render, ship.Components.FindComponent<T3DRenderComponent>());
            Assert.Equal(render == typeof(T3DStaticTSRenderComponent), rigid.Immovable);
            // Each model's body must use the scene's RigidManager object, found by name.
            Assert.Same(TorqueObjectDatabase.Instance.FindObject<TorqueObject>("RigidManager"), rigid.RigidManager);
            Assert.True(Shown(ship));
            Assert.Same(ship, Grid);
        }

        [Fact]
        public void SkyCopiesItsSixImagesIntoTheProjectAndOnlyOneSkyStays()
        {
            // The six dusk images are deleted first, so their existence afterwards proves that
            // adding the sky copied them into data\skies.
            string[] files = new[] { "back", "bottom", "front", "left", "right", "top" }.Select(side => Path.Combine(Root, "data", "skies", "dusk_" + side + ".jpg")).ToArray();
            Array.ForEach(files, File.Delete);
            Sky sky = (Sky)Add("nodeSkyDusk");
            Assert.All(files, f => Assert.True(File.Exists(f)));
            // Sides[0] holds the path of the front image without its .jpg extension.
            Assert.EndsWith(@"\data\skies\dusk_front", sky.Sides[0]);
            Assert.True(Shown(sky));
            // No on the Object Exists question keeps the dusk sky, and Yes on the next add
            // replaces it, so exactly one Sky is registered after each step.
            Assert.Equal("Object Exists", Prompt(DialogResult.No, () => Activate("nodeSkyNight")));
            Assert.Same(sky, TorqueObjectDatabase.Instance.FindObjects<Sky>().Single());
            Sky night = (Sky)Add("nodeSkyNight");
            Assert.Same(night, TorqueObjectDatabase.Instance.FindObjects<Sky>().Single());
            Assert.EndsWith("night_front", night.Sides[0]);
        }

        // Each added object is selected after a box; all but the sun and the blank object take the gizmo.
        [Theory]
        [InlineData("nodeSun", "T3DLightComponent", false)]
        [InlineData("nodeSpawner", "T3DSpawnPointComponent", true)]
        [InlineData("nodeTrigger", "T3DTriggerComponent", true)]
        [InlineData("NodePointLight", "T3DLightComponent", true)]
        [InlineData("NodeDirectionalLight", "T3DLightComponent", true)]
        [InlineData("NodeDefaultParticleEffect", "T3DParticleEffectComponent", true)]
        [InlineData("NodeBox", "T3DBox", true)]
        [InlineData("NodeSphere", "T3DSphere", true)]
        [InlineData("NodePlane", "T3DPlane", true)]
        [InlineData("NodeTorqueObject", "T3DSceneComponent", false)]
        public void AddSceneObjectMakesItSelectedAndShownInTheExplorer(string node, string kind, bool gizmo)
        {
            Add("NodeBox");
            TorqueObject obj = Add(node);
            // kind names either the object's own type or one of its components' types, so one
            // check covers both kinds of item.
            Assert.True(obj.GetType().Name == kind || Enumerable.Range(0, obj.Components.GetNumComponents()).Any(i => obj.Components.GetComponentByIndex(i).GetType().Name == kind));
            Assert.NotNull(obj.Name);
            Assert.True(Shown(obj));
            Assert.Same(obj, Grid);
            // The object takes the gizmo when its scene component's transform is the gizmo's
            // transform; ?. gives null for an object without a scene component.
            Assert.Equal(gizmo, Get<T3DSceneComponent>(obj)?.Transform3D == Editor.Game.Gizmo.Transform);
        }

        [Theory]
        [InlineData("nodeTerrain", typeof(TGETerrainData), "terrain.ter")]
        [InlineData("NodeAtlasTerrain", typeof(RAWTerrainData), "terrain.raw")]
        [InlineData("NodeProcTerrain", typeof(GeneratedTerrainData), "Desert01.png")]
        public void TerrainMakesAnXTerrainWithItsDataKind(string node, Type data, string file)
        {
            // The data file is deleted first, so its existence afterwards proves that adding the
            // terrain put it under data\terrains.
            file = Path.Combine(Root, "data", "terrains", file);
            File.Delete(file);
            XTerrain terrain = (XTerrain)Add(node);
            Assert.IsType(data, terrain.Data);
            // GridSize above 1 shows the data holds a grid and is not left empty.
            Assert.True(terrain.Data.GridSize > 1);
            Assert.True(File.Exists(file));
            // Single also checks that exactly one terrain is registered after the add.
            Assert.Same(terrain, TorqueObjectDatabase.Instance.FindObjects<XTerrain>().Single());
            Assert.Same(terrain, Grid);
            Assert.Equal("Terrain Data", Editor.Do(() => Editor.Field<ComboBox>("cboComponentProperties").Items.Cast<object>().Last().ToString()));
        }

        [Fact]
        public void SceneExplorerSelectsAndDeletesAfterConfirming()
        {
            TorqueObject box = Add("NodeBox");
            TorqueObject sphere = Add("NodeSphere");
            ShowPane("dockContainerScene");
            // Selecting a node in the explorer must select the same object in the game and show it
            // in the property grid.
            Editor.Do(() => Scene.SelectedNode = Scene.Nodes.Find(box.Name, true)[0]);
            Assert.Same(box, Editor.Game.CurrentlySelectedObject);
            Assert.Same(box, Grid);
            // An object added while another is selected in the explorer stays selected.
            TorqueObject plane = Add("NodePlane");
            Assert.NotNull(Get<T3DPlane>(plane));
            Assert.Same(plane, Grid);
            Editor.Do(() => Scene.SelectedNode = Scene.Nodes.Find(box.Name, true)[0]);
            // No keeps the box; the same button with Yes then unregisters it, removes its node,
            // clears the selection and leaves the sphere in place.
            Assert.Equal("Delete Warning", Prompt(DialogResult.No, () => Editor.Click("btnSceneDeleteObject")));
            Assert.True(Shown(box));
            Prompt(DialogResult.Yes, () => Editor.Click("btnSceneDeleteObject"));
            Assert.False(box.IsRegistered);
            Assert.Empty(Editor.Do(() => Scene.Nodes.Find(box.Name, true)));
            Assert.Null(Editor.Game.CurrentlySelectedObject);
            Assert.True(Shown(sphere));
            // Delete with nothing selected asks, then deletes nothing.
            Assert.Equal("Delete Warning", Prompt(DialogResult.Yes, () => { Editor.Game.Camera.Enabled = true; Editor.Game.Camera.DeleteSceneObject(1); }));
            Assert.True(Shown(sphere));
            // An object with no name is listed under its AutoName.
            TorqueObject unnamed = new TorqueObject();
            // Registering and then refreshing makes the explorer rebuild its list with the new
            // object that has no name.
            Editor.Do(() => { TorqueObjectDatabase.Instance.Register(unnamed); Editor.Form.RefreshSceneGraphView(); });
            Assert.Contains(Editor.Do(() => Scene.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList()), t => t.Contains(unnamed.AutoName));
            // The object is marked for delete at the end so it is not left behind for other tests.
            Editor.Do(() => unnamed.MarkForDelete = true);
            // Shows the assets pane again, undoing the ShowPane call above.
            ShowPane("dockContainerAssets");
        }

        // Moves the real pointer to a place of the viewport, where the camera reads it from its next tick on.
        private static void Point(int x, int y)
        {
            // Converts the viewport point to screen coordinates on the window thread, because
            // xdotool moves the pointer in screen coordinates.
            System.Drawing.Point p = Editor.Do(() => Editor.Field<Control>("panelViewport").PointToScreen(new System.Drawing.Point(x, y)));
            // --sync makes xdotool wait until the pointer has arrived, WaitForExit waits for the
            // process to end, and then five frames let the camera read the new position.
            System.Diagnostics.Process.Start("xdotool", "mousemove --sync " + p.X + " " + p.Y).WaitForExit();
            Editor.Frames(5);
        }

        // Clicks the left button there, then takes the pointer off the viewport.
        private static void Press()
        {
            // A single xdotool call presses and releases the button 0.3 seconds apart; moving the
            // pointer to 0,0 afterwards keeps it off the viewport for later steps.
            System.Diagnostics.Process.Start("xdotool", "mousedown 1 sleep 0.3 mouseup 1 mousemove 0 0").WaitForExit();
            Editor.Frames(5);
        }

        [Fact]
        public void ViewportClickSelectsTheNearestObjectAndItsEntry()
        {
            TorqueObject box = Add("NodeBox"), sphere = Add("NodeSphere");
            Control panel = Editor.Field<Control>("panelViewport");
            // Maps back-buffer pixel 300,200 onto the panel by width/800 and height/600; for
            // example, a 1600 by 1200 panel gives 600,400.
            Point(300 * panel.Width / 800, 200 * panel.Height / 600);
            // Both lie on the pick ray of back-buffer pixel 300,200, off their centres and the gizmo's handles.
            Editor.Do(() =>
            {
                Ray ray = Editor.Game.Camera.CalculateRay(300, 200);
                // The cross product with Vector3.One gives a direction across the ray, scaled to
                // 0.6 units; the box at 10 units along the ray is nearer than the sphere at 20, so
                // the nearest pick is the box.
                Vector3 off = Vector3.Normalize(Vector3.Cross(ray.Direction, Vector3.One)) * 0.6f;
                Get<T3DSceneComponent>(box).Position = ray.Position + ray.Direction * 10 + off;
                Get<T3DSceneComponent>(sphere).Position = ray.Position + ray.Direction * 20 + off;
            });
            Press();
            Assert.Same(box, Editor.Game.CurrentlySelectedObject);
            Assert.Equal(box.Name, Editor.Do(() => Scene.SelectedNode.Name));
            // A press on empty sky keeps the object selected in the explorer.
            ShowPane("dockContainerScene");
            Editor.Do(() => Scene.SelectedNode = Scene.Nodes.Find(sphere.Name, true)[0]);
            // Panel pixel 2,2 is near the corner, away from the two objects placed on the ray
            // above.
            Point(2, 2);
            Press();
            Assert.Same(sphere, Editor.Game.CurrentlySelectedObject);
            // With the buttons reversed the left button only looks around.
            Editor.Do(() => Scene.SelectedNode = Scene.Nodes.Find(box.Name, true)[0]);
            // ReverseButtons is reset right after the press and before the assert, so a failing
            // check does not leave the buttons reversed.
            Editor.Game.ReverseButtons = true;
            Point(300 * panel.Width / 800, 200 * panel.Height / 600);
            Press();
            Editor.Game.ReverseButtons = false;
            Assert.Same(box, Editor.Game.CurrentlySelectedObject);
            ShowPane("dockContainerAssets");
        }

        [Fact]
        public void CameraAndObjectMoveToEachOther()
        {
            T3DSceneComponent box = Get<T3DSceneComponent>(Add("NodeBox"));
            Editor.Click("menuViewSetCameraOrigin");
            // Each move is checked with exact equality, so the origin and the copied positions
            // must come through unchanged.
            Assert.Equal(Vector3.Zero, CameraPosition);
            Editor.Click("btnMoveToCamera");
            Assert.Equal(Vector3.Zero, box.Position);
            Editor.Do(() => box.Position = new Vector3(3, 4, 5));
            Editor.Click("btnMoveCameraToObject");
            Assert.Equal(new Vector3(3, 4, 5), CameraPosition);
        }

        [Fact]
        public void DropToGroundPutsTheObjectOnTheTerrainOrSaysThereIsNone()
        {
            Add("NodeBox");
            // With no terrain in the scene yet, dropping shows the error box.
            Assert.Equal("Unable to Drop Scene Object", Prompt(DialogResult.OK, () => Editor.Click("btnMoveObjectToGround")));
            XTerrain terrain = (XTerrain)Add("nodeTerrain");
            T3DSceneComponent box = Get<T3DSceneComponent>(Add("NodeBox"));
            foreach (float z in new[] { 500f, -500f })
            {
                // Starting far above and then far below the terrain, the box must land at the same
                // height at 20,36.
                Editor.Do(() => box.Position = new Vector3(20, 36, z));
                Editor.Click("btnMoveObjectToGround");
                Assert.Equal(20, box.Position.X, 2);
                Assert.Equal(36, box.Position.Y, 2);
                // The terrain data's height is taken at 2.5,4.5, which is world X and Y divided by
                // 8 (20/8, 36/8), with a tolerance of one decimal place.
                Assert.Equal(terrain.Data.GetHeight(2.5f, 4.5f), box.Position.Z, 1);
            }
            // A terrain with no rigid collision manager in the scene has no surface to drop on.
            TorqueObject manager = TorqueObjectDatabase.Instance.FindObject<TorqueObject>("RigidManager");
            // The manager is registered again right after the click and before the assert, so a
            // failing check still leaves it in the scene.
            Editor.Do(() => TorqueObjectDatabase.Instance.Unregister(manager));
            string caption = Prompt(DialogResult.OK, () => Editor.Click("btnMoveObjectToGround"));
            Editor.Do(() => TorqueObjectDatabase.Instance.Register(manager));
            Assert.Equal("Unable to Drop Scene Object", caption);
        }

        [Fact]
        public void PasteAddsACopyOfTheCopiedObjectAtTheCamera()
        {
            TorqueObject box = Add("NodeBox");
            Editor.Do(() => Get<T3DBox>(box).Size = new Vector3(1, 2, 3));
            Editor.Click("menuEditCopy");
            // Moving the original after Copy shows that paste uses the camera position, not the
            // original's, and that the original stays where it was moved.
            Editor.Do(() => Get<T3DSceneComponent>(box).Position = new Vector3(3, 4, 5));
            Editor.Click("menuEditPaste");
            TorqueObject copy = Editor.Game.CurrentlySelectedObject;
            Assert.NotSame(box, copy);
            Assert.True(Shown(copy) && Shown(box));
            Assert.Equal(new Vector3(1, 2, 3), Get<T3DBox>(copy).Size);
            // The copy shares the same material instance as the original.
            Assert.Same(Get<T3DBox>(box).Material, Get<T3DBox>(copy).Material);
            Assert.Equal(CameraPosition, Get<T3DSceneComponent>(copy).Position);
            Assert.Equal(new Vector3(3, 4, 5), Get<T3DSceneComponent>(box).Position);
        }
    }
}

/*
 * Keeps the editor's main window in step with the running scene. It rebuilds the scene-graph tree
 * and the pick table of model nodes from the object database, and it syncs the selection between
 * the tree, the game and the property grid. It shows the scene as XML in an editor and commits
 * that XML back to the scene. It lays out the viewport panel at a chosen aspect ratio and places
 * the XNA game window over it. Component changes are made by replacing the selected object with an
 * edited clone, content projects are built through MSBuild with `ErrorLogger` gathering the
 * errors, and `ColorConverter` packs XNA colours into RGB integers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Microsoft.Build.BuildEngine;
using Microsoft.Build.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.XNA;
using RenveBex.Torque.GFX;
using RenveBex.Torque.T3D;
using RenveBex.Torque.T3D.RigidCollision;
using RenveBex.Torque.forms;
using System.Collections;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;

using QWhale.Syntax;
using QWhale.Editor;

namespace TorqueXBuilder3D
{
    public partial class FormMain : Office2007Form
    {
        #region FormMain() code

        /// <summary>
        /// Picks which pair of ratio constants `ResizeViewport` uses; `Display_Stretched` uses a
        /// single constant for both width-from-height and height-from-width.
        /// </summary>
        public enum DisplayScaleMode { Display_1x1, Display_4x3, Display_16x9, Display_Stretched }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            this.xmlEditor.DisplaySearchDialog();
        }

        private void btnCommit_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the blocking save, reload and scene save, and is put back
            // only after all three have returned.
            Cursor.Current = Cursors.WaitCursor;

            // The editor text is written to the scene file and loaded first, then the scene is
            // saved, so edits made in the XML view win over the in-memory scene.
            this.xmlEditor.SaveFile(_sceneFilename);
            _Game.LoadScene(_sceneFilename);
            // The save-scene menu handler is reused with this button's sender and args, so
            // committing ends in the same save path as the menu.
            this.menuFileSaveScene_Click(sender, e);

            Cursor.Current = Cursors.Default;
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            // This undo works on the XML editor's text history; gizmo transforms have their own
            // history through `btnUndoAction_Click`.
            xmlEditor.Source.Undo();
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            xmlEditor.Source.Redo();
        }

        private void btnQuickFind_Click(object sender, EventArgs e)
        {
            // Searches the XML editor for the next match of the quick-find text, starting from the
            // current position.
            this.xmlEditor.FindNext(this.txtQuickFind.Text);
        }

        #endregion

        #region Scene Control

        /// <summary>
        /// Rebuilds the tree from scratch from every `TorqueObject` in the database, and rebuilds
        /// `ModelNodes`, the pick table the game uses to map a pick id to a model. Objects filtered
        /// out of the tree never enter the pick table. It is called again after deletes, pastes and
        /// component edits, so both views follow the database.
        /// </summary>
        public void RefreshSceneGraphView()
        {
            // The selection is dropped before the nodes go, so the tree holds no selection
            // pointing at a removed node.
            treeSceneGraph.SelectedNode = null;
            treeSceneGraph.Nodes.Clear();

            string strEntry;
            TorqueObject to;

            bool hasFoundRigidManager = false;
            List<TorqueObject> Objects = TorqueObjectDatabase.Instance.FindObjects<TorqueObject>();
            List<ModelNode> items = new List<ModelNode>();
            // A fresh dictionary replaces the old one on each pass, so pick entries for objects
            // that have since been deleted or filtered out do not linger.
            TorqueXBuilderGame.Instance.ModelNodes = new Dictionary<uint, ModelNode>();

            for (int i = 0; i < Objects.Count; i++)
             {
                to = Objects[i];

                // The label starts with the `AutoName` text before its first underscore; for
                // example, an `AutoName` of "Box_12" gives "Box".
                strEntry = to.AutoName.Substring(0, to.AutoName.IndexOf("_"));
                // The bracketed part is what `treeSceneGraph_AfterSelect` cuts back out to select
                // the object. "Box_12" with no `Name` becomes "Box  [Box_12]", and one named
                // "Crate" becomes "Box  [Crate]".
                if (to.Name == null)
                {
                    strEntry += "  [" + to.AutoName + "]"; 
                }
                else
                {
                    strEntry += "  [" + to.Name + "]";



                }


                TreeNode newTN = new TreeNode(strEntry);
                // The node is keyed by Name so SelectSceneGraphEntry can find it with Nodes.Find.
                // The node gives a null Name back as "", so the tests below read it from there.
                newTN.Name = to.Name;

                // Only the first object whose name starts with "RigidManager" survives a refresh.
                // Every later one is marked for delete, flags the scene as unsaved, and is skipped
                // by the `continue`, so it gets neither a node nor a pick entry.
                if (newTN.Name.StartsWith("RigidManager") && hasFoundRigidManager == false)
                {
                    hasFoundRigidManager = true;
                }
                else if (newTN.Name.StartsWith("RigidManager"))
                {
                    if (hasFoundRigidManager == true)
                    {
                        _isSceneSaved = false;
                        to.MarkForDelete = true;
                        continue;
                    }
                }

                // Editor helpers are kept out of both the tree and the pick table: the axis gizmo,
                // arrow, plane and camera objects, and any GUI or folder types.
                if (to.Name != "AxisGizmo" && !newTN.Name.StartsWith("Arrow") && !newTN.Name.StartsWith("Plane") && !newTN.Name.Contains("Camera") && !to.GetType().ToString().Contains("GUI") && !to.GetType().ToString().Contains("TorqueFolder"))
                {
                    treeSceneGraph.Nodes.Add(newTN);

                    T3DSceneComponent comp = to.Components.FindComponent<T3DSceneComponent>();
                    if (comp != null)
                    {
                        // Each `ModelNode` is built from the scene component and its position,
                        // rotation and scale as they are at refresh time.
                        items.Add(new ModelNode(comp, comp.Position, comp.Rotation, comp.Scale));
                    }
                }

            }

            treeSceneGraph.ExpandAll();
            
            // Entries are keyed by `PickID`, and `Dictionary.Add` throws if two nodes report the
            // same id.
            foreach(ModelNode mn in items)
            {
                TorqueXBuilderGame.Instance.ModelNodes.Add(mn.PickID, mn);
            }
        }

        /// <summary>
        /// Finds the tree node whose key equals the object's `Name` at any depth and selects the
        /// first match. Setting `SelectedNode` raises `AfterSelect`, which in turn selects the
        /// object in the game and fills the property grid. A null selection or no match leaves the
        /// tree as it is.
        /// </summary>
        public void SelectSceneGraphEntry(TorqueObject Selection)
        {
            if (null != Selection)
            {
                TreeNode[] objects = treeSceneGraph.Nodes.Find(Selection.Name, true);
                if (objects != null && objects.Length > 0)
                {
                    treeSceneGraph.SelectedNode = objects[0];
                }
            }
        }

        /// <summary>
        /// Deleting only marks the selected object. The tree is rebuilt right after, and the game's
        /// selection is cleared whether or not an object was selected.
        /// </summary>
        private void btnSceneDeleteObject_Click(object sender, EventArgs e)
        {
            if (MessageBoxEx.Show(this, "Are you sure you want to delete this Scene Object?", "Delete Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _isSceneSaved = false;
                if (null != this._Game.CurrentlySelectedObject)
                {
                    this._Game.CurrentlySelectedObject.MarkForDelete = true;
                }
                // Rebuilding here runs the filter again, which reads each object's `MarkForDelete`
                // state as it stands after the flag above.
                RefreshSceneGraphView();
                this._Game.ClearSceneObject();
            }
        }

        private void treeSceneGraph_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // `IndexOf("[") > 0` needs text before the bracket, which every label made by
            // `RefreshSceneGraphView` has.
            if (treeSceneGraph.SelectedNode != null && treeSceneGraph.SelectedNode.Text.IndexOf("[") > 0)
            {
                // Takes the text between the first '[' and the first ']'. For "Box  [Crate]", '['
                // sits at index 5, so `firstChar` is 6; ']' sits at 11, so 5 characters give
                // "Crate".
                int firstChar = treeSceneGraph.SelectedNode.Text.IndexOf("[") + 1;
                int lastChar = treeSceneGraph.SelectedNode.Text.IndexOf("]");
                _Game.SelectSceneObject(treeSceneGraph.SelectedNode.Text.Substring(firstChar, lastChar - firstChar));

                // The grid shows whatever the game reports as selected after the lookup, not the
                // tree node itself.
                SetPropertyGrid(_Game.CurrentlySelectedObject);
            }
        }

        private void btnRefreshScenegraph_Click(object sender, EventArgs e)
        {
            RefreshSceneGraphView();
        }

        #endregion

        #region Scene Viewport Control

        private void panelViewport_MouseEnter(object sender, EventArgs e)
        {
            // Game input is on only while the pointer is over the viewport, and `MouseLeave` turns
            // it off again. Focus moves to the panel so key presses reach it.
            this._Game.EnableInput(true);
            panelViewport.Focus();
            Cursor.Current = System.Windows.Forms.Cursors.Cross;
        }

        private void panelViewport_MouseLeave(object sender, EventArgs e)
        {
            this._Game.EnableInput(false);
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void sliderViewportMoveSpeed_ValueChanged(object sender, EventArgs e)
        {
            if (this._Game.Camera != null)
            {
                // Slider units are tenths of a unit: a value of 25 gives a speed of 2.5f, because
                // the cast to float comes before the division. Before a camera exists, the change
                // is not applied.
                this._Game.Camera.CameraMoveSpeed = (float)sliderViewportMoveSpeed.Value / 10;
            }
        }

        #endregion

        /// <summary>
        /// Collects files that match `SearchFileName` from every subdirectory below
        /// `SearchDirectory`, but not from `SearchDirectory` itself. Each child's matches are added
        /// before the search descends into it, so results come depth-first.
        /// </summary>
        void FindFiles(string SearchFileName, string SearchDirectory, ref ArrayList DirectoryList, ref ArrayList FilesList)
        {
            try
            {
                // One try covers the whole loop, so an access error at this level ends the scan of
                // the remaining sibling folders. Deeper calls catch their own errors.
                foreach (String directoryOrDrive in Directory.GetDirectories(SearchDirectory))
                {
                    foreach (String file in Directory.GetFiles(directoryOrDrive, SearchFileName))
                    {
                        FilesList.Add(file);
                    }

                    FindFiles(SearchFileName, directoryOrDrive, ref DirectoryList, ref FilesList);
                }
            }
            catch (System.Exception excpt)
            {
                // Failures only reach the console; the caller gets whatever paths were gathered
                // before the error.
                Console.WriteLine(excpt.Message);
            }
        }

        private void PlaybackAudio()
        {
        }

        #region Capture Screenshot

        private void btnScreenCapture_Click(object sender, EventArgs e)
        {
            saveFileDialog.Title = "Save 3D Scene Capture To File...";
            saveFileDialog.OverwritePrompt = true;
            // The "*.jpg" name acts as a filter pattern shown in the name box until the user types
            // a file name.
            saveFileDialog.FileName = "*.jpg";
            saveFileDialog.Filter = "JPG Image Files (*.jpg)|*.jpg";
            saveFileDialog.InitialDirectory = _pathToProjectRootFolder;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                _Game.CreateScreenCaptureImage(saveFileDialog.FileName);
            }
        }

        #endregion

        private void cboComponentProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each combo item carries, in its `Tag`, the object the property grid should edit.
            propertyGrid.SelectedObject = ((ComboBoxItem)cboComponentProperties.SelectedItem).Tag;
        }

        /// <summary>
        /// Emits a public, serializable type that derives from `target` and declares
        /// `interfaceToImplement`. No members are emitted, so the interface has to be satisfied by
        /// what `target` already provides. The type is built in the module the caller supplies.
        /// </summary>
        public Type Subclass(ModuleBuilder moduleBuilder, Type target, Type interfaceToImplement, string newTypeName)
        {
            //Specify the type attributes an object created in this class should have.
            TypeAttributes attributes = TypeAttributes.Public | TypeAttributes.Serializable;


            //Create a new type based on the module builder, using the new name and the target as base type, and implement the given interface.
            TypeBuilder type = moduleBuilder.DefineType(newTypeName, attributes, target);
            type.AddInterfaceImplementation(interfaceToImplement);

            // `CreateType` completes the type; after this call the builder can no longer be
            // changed.
            return type.CreateType();
        }

        #region Component Code

        /// <summary>
        /// Applies the add and remove choices from the dialog by building a modified clone of the
        /// selected object, then swapping it in. The clone gets new component instances for each
        /// checked type, loses each unchecked one, is registered, and the original is marked for
        /// delete.
        /// </summary>
        private void btnAddComponent_Click(object sender, EventArgs e)
        {
            FormAddComponent formAddComponent = new FormAddComponent();
            formAddComponent.SetTorqueObject(_Game.CurrentlySelectedObject);
            formAddComponent.SetComponents(_arrayComponents);
            //passes the torque object and components array to the form
            if (formAddComponent.ShowDialog() == DialogResult.OK)
            {
                TorqueObject OriginalObject = _Game.CurrentlySelectedObject;
                // The clone takes the original's name so that name-keyed lookups, such as
                // `SelectSceneGraphEntry`, find the replacement.
                TorqueObject NewObject = OriginalObject.CloneT();
                NewObject.Name = OriginalObject.Name;



                // Component types are looked up in this assembly in the application folder, so
                // only types defined there can be added.
                Assembly assy = Assembly.LoadFrom(_pathToApplication + "\\TorqueBuilderCore.dll");

                //the foreach is performed to check which Components have been checked in the form
                foreach (Type cur in assy.GetTypes())
                {
                    // `AddedComponents` holds full type names, matched against each type's
                    // `FullName`.
                    if (formAddComponent.AddedComponents.Contains(cur.FullName))
                    {
                        // The type needs a public parameterless constructor, and it must derive
                        // from `TorqueComponent` or the cast throws.
                        TorqueComponent component = (TorqueComponent)Activator.CreateInstance(cur);
                        PropertyInfo[] properties = component.GetType().GetProperties();

                        for (int c = 0; c < properties.Length; ++c)
                        {
                            // We're setting the Default Value for certain properties if they exist on the component.
                            string PropName = properties[c].Name;
                            // The SceneGroup value is the SceneGroupName.
                            if (PropName.CompareTo("SceneGroupName") == 0)
                            {
                                // The new component joins the same scene group as the original's
                                // scene component; with no scene component, the property keeps its
                                // default.
                                T3DSceneComponent comp = OriginalObject.Components.FindComponent<T3DSceneComponent>();
                                if (comp != null)
                                {
                                    properties[c].SetValue(component, comp.SceneGroup, null);
                                }
                            }

                            // The RigidManager is the one registered in the object database.
                            if (PropName.CompareTo("RigidManager") == 0)
                            {
                                // The manager is fetched from the database;
                                // `RefreshSceneGraphView` keeps at most one object named
                                // RigidManager there.
                                RigidCollisionManager rigidManager = RenveBex.Torque.Core.TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>();
                                if (rigidManager != null)
                                {
                                    properties[c].SetValue(component, rigidManager, null);
                                }
                            }
                        } 

                        // Components are added before the removal pass, so the removal pass also
                        // checks them against `RemovedComponents`.
                        NewObject.Components.AddComponent(component);



                    }

                }

                // RemovedComponents holds component ToString() values. The loop runs from the
                // last index down, so removing the component at index k shifts none still to check.
                for (int k = NewObject.Components.GetNumComponents() - 1; k >= 0; k--)
                {
                    TorqueComponent component = NewObject.Components.GetComponentByIndex(k);

                    if (component != null && formAddComponent.RemovedComponents.Contains(component.ToString()))
                    {
                        NewObject.Components.RemoveComponent(component);
                    }

                }

                // The clone is registered before the original is marked, so the next refresh
                // already lists it.
                TorqueObjectDatabase.Instance.Register(NewObject);

                OriginalObject.MarkForDelete = true;
                RefreshSceneGraphView();

                // Game selection, the property grid and the tree are all moved to the clone; the
                // tree is rebuilt a second time after the grid refresh, and the grid is set again
                // after it.
                _Game.SelectSceneObject(NewObject);
                SetPropertyGrid(NewObject);
                propertyGrid.Refresh();
                RefreshSceneGraphView();
                SetPropertyGrid(NewObject);

            }
        }

        #endregion


        private void barMainMenu_ItemClick(object sender, EventArgs e)
        {
        }

        #region IDevImplementor Members

        public void ActivatePlugin(string Name, string TypeName, string Location)
        {
        }

        #endregion

        #region Transformation Code

        /// <summary>
        /// The public mode setters go through the click handlers, so the toolbar check marks always
        /// match the gizmo's mode.
        /// </summary>
        public void SetRotateMode()
        {
            btnRotate_Click(this, EventArgs.Empty);
        }

        private void btnRotate_Click(object sender, EventArgs e)
        {
            btnTranslate.Checked = false;
            btnRotate.Checked = true;
            btnScale.Checked = false;

            // Assigning, not OR-ing, turns off any translate or scale handles that were enabled
            // before.
            _Game.Gizmo.EnabledModes = TransformationMode.Rotation;
        }

        public void SetScaleMode()
        {
            btnScale_Click(this, EventArgs.Empty);
        }

        private void btnScale_Click(object sender, EventArgs e)
        {
            btnTranslate.Checked = false;
            btnRotate.Checked = false;
            btnScale.Checked = true;

            // Only axis scaling is enabled; this setter puts in no other scale mode.
            _Game.Gizmo.EnabledModes = TransformationMode.ScaleAxis;
        }

        public void SetTranslateMode()
        {
            btnTranslate_Click(this, EventArgs.Empty);
        }

        private void btnTranslate_Click(object sender, EventArgs e)
        {
            btnTranslate.Checked = true;
            btnRotate.Checked = false;
            btnScale.Checked = false;

            // Translation turns on both flags, giving single-axis arrows and plane handles at
            // once.
            _Game.Gizmo.EnabledModes = TransformationMode.TranslationAxis;
            _Game.Gizmo.EnabledModes |= TransformationMode.TranslationPlane;
        }


        #endregion

        #region Scene XML

        private void btnMoveToCamera_Click(object sender, EventArgs e)
        {
            this._Game.MoveSelectedObjectToCamera();
        }

        /// <summary>
        /// Each time the XML editor is shown, the live scene is serialized to autogen.xml in the
        /// application folder and loaded into it. Hiding the editor, or having no game or camera,
        /// does nothing.
        /// </summary>
        private void xmlEditor_VisibleChanged(object sender, EventArgs e)
        {
            if (_Game != null && _Game.Camera != null && this.xmlEditor.Visible)
            {
                Cursor.Current = Cursors.WaitCursor;

                // The existence check keeps `LoadFile` from running when serialization wrote no
                // file.
                _Game.Serializer.Serialize(_pathToApplication + "\\autogen.xml");
                if (File.Exists(_pathToApplication + "\\autogen.xml"))
                {
                    xmlEditor.LoadFile(_pathToApplication + "\\autogen.xml");
                }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reloads autogen.xml as it is on disk without serializing again, so it shows the scene as
        /// of the last time the editor was made visible.
        /// </summary>
        private void btnRefreshXML_Click(object sender, EventArgs e)
        {
            //accesses the new scene that has been curently loaded onto the xml editor
              xmlEditor.LoadFile(_pathToApplication + "\\autogen.xml");
            
        }

        #endregion
        /*********View******/
        private void menuViewSetCameraOrigin_Click(object sender, EventArgs e)
        {
            this._Game.MoveCameraToOrigin();
        }

        private void menuViewSetCameraSelected_Click(object sender, EventArgs e)
        {
            this._Game.MoveCameraToSelectedObject();
        }
        /******Project ******/
        private void menuProjectObjectTypes_Click(object sender, EventArgs e)
        {
            FormObjectTypes formObjectTypes = new FormObjectTypes();
           
            // The form works on the global list, and the result is assigned back only when the
            // dialog closes with OK.
            formObjectTypes.ObjectTypes = GlobalValues.ObjectTypesList;
          
            if(formObjectTypes.ShowDialog() == DialogResult.OK)
            {
              // Set the values of the global object from the form
                GlobalValues.ObjectTypesList = formObjectTypes.ObjectTypes;                                               
            }
           
        }

        private void btnMoveCameraToObject_Click(object sender, EventArgs e)
        {

            this._Game.MoveCameraToSelectedObject();
        }

        private void menuProjectImport_Click(object sender, EventArgs e)
        {
            // The import menu runs the same handler as the import button.
            btnImportAsset_Click(sender, e);
        }

         // Method to resize Viewport 
        private void panelDockContainer5_Resize(object sender, EventArgs e)             
        {
            // A change in the dock's size needs both a new layout and a new window position.
            ResizeViewport(true, true);
        }

        /// <summary>
        /// Fits `panelViewport` into `panelDockContainer5` below the toolbar at the ratio of
        /// `_displayMode`, centring it with bars on the other axis. It then resizes the device
        /// viewport to match and places the XNA game window over the panel. `Resize` redoes the
        /// layout; `Move` only repositions the window at the panel's current size.
        /// </summary>
        public void ResizeViewport(bool Resize, bool Move)
         {
             // Calculate resize ratios in order to display properly
             if (Resize)
             {
                    float scale = 0;
                    float scaleInverse = 0;

                    // `scale` turns a height into a width and `scaleInverse` turns a width into a
                    // height. A mode with no matching case leaves both at 0.
                    switch (_displayMode)
                    {
                        case DisplayScaleMode.Display_4x3:
                            {
                                scale = Display_4x3;
                                scaleInverse = Display_4x3i;
                                break;
                            }
                        case DisplayScaleMode.Display_16x9:
                            {

                                scale = Display_16x9;
                                scaleInverse = Display_16x9i;
                                break;
                            }
                        case DisplayScaleMode.Display_1x1:
                            {
                                scale = Display_1x1;
                                scaleInverse = Display_1x1i;
                                break;
                            }
                        case DisplayScaleMode.Display_Stretched:
                            {
                                scale = Display_Stretched;
                                scaleInverse = Display_Stretched;
                                break;
                            }
                    }


                    // Game Window smaller than container...
                    if ((int)(scale * (panelDockContainer5.Height - barViewportToolbar.Height)) <= panelDockContainer5.Width)
                    {
                        panelViewport.Height = panelDockContainer5.Height - barViewportToolbar.Height;
                        panelViewport.Width = (int)(scale * panelViewport.Height);
                        panelViewport.Top = barViewportToolbar.Height;
                        panelViewport.Left = (int)((panelDockContainer5.Width - panelViewport.Width) / 2f);
                    }
                    // Game Window equal size or larger than container...
                    else
                    {
                        // Otherwise the panel takes the full width and is centred vertically in
                        // the space under the toolbar. For example, with `scaleInverse` 0.5, a
                        // width of 800 and 500 of space, the height is 400 and the top is 50 plus
                        // the toolbar height.
                        panelViewport.Width = panelDockContainer5.Width;
                        panelViewport.Height = (int)(scaleInverse * panelViewport.Width);
                        panelViewport.Top = (int)((panelDockContainer5.Height - barViewportToolbar.Height - panelViewport.Height) / 2f) + barViewportToolbar.Height;
                        panelViewport.Left = 0;
                    }

                    if (this._Game != null)
                    {
                        // The engine's video mode and the device viewport are both set to the
                        // panel size, so rendering matches the window placed over the panel.
                        GFXDevice.Instance.CurrentVideoMode.DisplayWidth = panelViewport.Width;
                        GFXDevice.Instance.CurrentVideoMode.DisplayHeight = panelViewport.Height;

                        Viewport viewport = RenveBex.Torque.GFX.GFXDevice.Instance.Device.Viewport;
                        viewport.Width = panelViewport.Width;
                        viewport.Height = panelViewport.Height;

                        // `Viewport` is a struct, so the edited copy has to be assigned back to
                        // `Device.Viewport` to take effect.
                        RenveBex.Torque.GFX.GFXDevice.Instance.Device.Viewport = viewport;
                    }
                }

                if (Move)
                {
                    // The panel's location is relative to the dock container; converting it to
                    // screen coordinates lets `XnaGameForm`, a separate window, sit exactly over
                    // the panel.
                    Point location = panelDockContainer5.PointToScreen(panelViewport.Location);
                    TorqueXBuilderGame.Instance.XnaGameForm.Location = location;
                    TorqueXBuilderGame.Instance.XnaGameForm.Size = panelViewport.Size;
                }

        }




        #region Menu Items

        private void menuProjectStartPage_Click(object sender, EventArgs e)
        {
            FormStartup startup = new FormStartup();
            // `Show` rather than `ShowDialog`, so the start page stays open alongside the main
            // window.
            startup.Show();
        }

        #endregion 



        // Handles changes to all files in data directory.  This should alert user
        // if their files have changed and may need reloading.
        private void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Only let schema check be used to alert user
            if (e.Name == "myschema.txschema")
            {
                // Prevent dialog from popping up multiple times in a row
                TimeSpan elapsedTime = DateTime.Now.Subtract(dateLastSchemaChange);
                // The check runs against the last accepted change, so a change 2 seconds after an
                // accepted one is ignored, while one 4 seconds after raises the prompt again.
                if (elapsedTime.TotalSeconds > 3)
                {
                    // store now
                    dateLastSchemaChange = DateTime.Now;

                    // The flag blocks a second prompt from another watcher event while these modal
                    // boxes are open; it is reset on the Cancel exit and at the normal end.
                    if (!_isShowingChangedPrompt)
                    {
                        _isShowingChangedPrompt = true;

                        // Ask user if they want to reload
                        if (MessageBoxEx.Show(this, "Your XNA Game Studio project has been changed or rebuilt. Would you like to reload this project?", "Project Change Detected", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Ask user to save scene if they have unsaved changes
                            if (!_isSceneSaved)
                            {
                                DialogResult dr = MessageBoxEx.Show(this, "If you continue, everything within the current scene will be lost. Do you want to save the current scene?", "Warning", MessageBoxButtons.YesNoCancel);
                                if (dr == DialogResult.Cancel)
                                {
                                    _isShowingChangedPrompt = false;
                                    return;
                                }
                                else if (dr == DialogResult.Yes)
                                {
                                    // Yes saves before reloading. No skips the save but still
                                    // reloads, losing the unsaved scene.
                                    menuFileSaveScene_Click(sender, e);
                                    _isSceneSaved = true;
                                }
                            }
                            this.OpenProject(); //reload the project
                        }
                        _isShowingChangedPrompt = false;
                    }
                }
            }
        }

        //Sets the game windows Canvas and ViewPort to the same size wheen the game Window is Moved across screen
        private void FormMain_Move(object sender, EventArgs e)
        {
            // `ResizeViewport(false, true)` leaves the panel layout alone and only moves the game
            // window to where the panel now is on screen.
            this.ResizeViewport(false, true); // MOVE
        }

        // Sets the game windows Canvas and ViewPort to the same size wheen the game Window is Resized
        private void FormMain_Resize(object sender, EventArgs e)
        {
            this.ResizeViewport(false, true); // MOVE
        }

        // Sets the game windows Canvas and ViewPort to the same size wheen the game Window is SizeChanged
        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            this.ResizeViewport(false, true); // MOVE
        }
   #region Panel Code
        private void menuViewShowSceneView_Click(object sender, EventArgs e)
        {
            // The menu check is flipped first and visibility follows it;
            // `dockContainer3DScene_VisibleChanged` then copies visibility back into the check.
            menuViewShowSceneView.Checked = !(menuViewShowSceneView.Checked);
            dockContainer3DScene.Visible = menuViewShowSceneView.Checked;

            this.UpdateAllWindows();
        }

        private void menuViewShowSceneData_Click(object sender, EventArgs e)
        {
            menuViewShowSceneData.Checked = !(menuViewShowSceneData.Checked);
            dockContainerLevelData.Visible = menuViewShowSceneData.Checked;

            this.UpdateAllWindows();
        }

        private void menuViewShowTags_Click(object sender, EventArgs e)
        {
            // The check mark is flipped first, and the new state is what gets written to the
            // config file.
            menuViewShowTags.Checked = !(menuViewShowTags.Checked);          

            // We need to save a config value here...
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the config fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(Application.StartupPath + "\\TorqueXBuilder3D.exe.config");
            XmlNode nodeRoot = doc.DocumentElement;
            // `FirstChild` of the `showtags` element is its text node, which receives "Yes" or
            // "No".
            XmlNode node = nodeRoot.SelectSingleNode("/configuration/settings/showtags");

            // Just switch the config value
            if (menuViewShowTags.Checked)
                node.FirstChild.Value = "Yes";
            else
                node.FirstChild.Value = "No";

            doc.Save(Application.StartupPath + "\\TorqueXBuilder3D.exe.config");
        }
        #endregion Panel Code

        #region Window Panel Code

        // Remember: These will be called when the 
        // try to close the Scene Graph Docked window
        private void dockContainer3DScene_VisibleChanged(object sender, EventArgs e)
        {
            // These handlers also run when a dock window is closed by its own close button, so the
            // View menu check marks follow the real visibility.
            menuViewShowSceneView.Checked = dockContainer3DScene.Visible;
            this.UpdateAllWindows();
        }

        private void dockContainerLevelData_VisibleChanged(object sender, EventArgs e)
        {
            menuViewShowSceneData.Checked = dockContainerLevelData.Visible;
            this.UpdateAllWindows();
        }

        private void dockContainerAssets_VisibleChanged(object sender, EventArgs e)
        {
            menuViewShowAssets.Checked = dockContainerAssets.Visible;
            this.UpdateAllWindows();
        }

        private void dockContainerProperties_VisibleChanged(object sender, EventArgs e)
        {
            menuViewShowProperties.Checked = dockContainerProperties.Visible;
            this.UpdateAllWindows();
        }

        private void dockContainerScene_VisibleChanged(object sender, EventArgs e)
        {
            menuViewShowSceneExplorer.Checked = dockContainerScene.Visible;
            this.UpdateAllWindows();
        }

        #endregion Window Code

        /// BOTTOM TOOLBAR CODE

        #region Manipulator 
        private void btnWorldSpace_Click(object sender, EventArgs e)
        {
            this._Game.Gizmo.VectorSpace = VectorSpace.World;                                // set World Space
            // Toggling one button always sets the other to the opposite state, and the gizmo takes
            // the space of the button left checked.
            btnWorldSpace.Checked = !btnWorldSpace.Checked;
            btnLocalSpace.Checked = !btnWorldSpace.Checked;
            // Starting from World checked, a click unchecks World and checks Local, so the gizmo
            // ends in Local space; the next click returns it to World.
            if (btnWorldSpace.Checked)
            {
                this._Game.Gizmo.VectorSpace = VectorSpace.World;                           // set World Space
            }
            else
            {
                this._Game.Gizmo.VectorSpace = VectorSpace.Local;
            }
        }

        private void btnLocalSpace_Click(object sender, EventArgs e)
        {
            btnLocalSpace.Checked = !btnLocalSpace.Checked;
            btnWorldSpace.Checked = !btnLocalSpace.Checked;
            if (btnLocalSpace.Checked)
            {
                this._Game.Gizmo.VectorSpace = VectorSpace.Local;                          //Set Local Space
            }
            else
            {
                this._Game.Gizmo.VectorSpace = VectorSpace.World;
            }
        }

        private void btnUndoAction_Click(object sender, EventArgs e)
        {
            // Steps back through the gizmo's transform history, apart from the XML editor's text
            // undo.
            _Game.Gizmo.Undo();
        }

        private void btnRedoAction_Click(object sender, EventArgs e)
        {
            _Game.Gizmo.Redo();
        }
        #endregion

        /// Game Controls
        private void btnMoveObjectToGround_Click(object sender, EventArgs e)
        {
            this._Game.MoveSelectedObjectToGround();
        }

        private void menuFileNewProject_Click(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.LocalMachine;
                // The key is only read. A missing key throws, and the catch says so.
                registry = registry.OpenSubKey("Software\\Microsoft\\VisualStudio\\9.0", false);

                // With no `InstallDir` value the empty default is used, so the file name becomes
                // just "devenv.exe".
                string installDir = registry.GetValue("InstallDir", "").ToString();
                Process proc = new Process()
               {
                   StartInfo = { FileName = installDir + "devenv.exe" },
               };

                // Visual Studio is launched as a separate process and not waited on.
                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "Unable to start Visual Studio. " + ex.Message, "Unable to Create Project");
            }
        }

        private void menuProjectRun_Click(object sender, EventArgs e)
        {
            try
            {
                // The MSBuild engine takes the framework's runtime directory as its tools path,
                // and the logger is registered before any build so that every error raised reaches
                // it.
                Engine engine = new Engine(RuntimeEnvironment.GetRuntimeDirectory());
                Project project;
                ErrorLogger logger = new ErrorLogger();
                // `ErrorLogger` only subscribes to errors, so warnings and messages from the build
                // are not collected.
                engine.RegisterLogger(logger);


                project = new Project(engine);
                // The content project is loaded from the data folder of the open project, and the
                // platform and configuration properties are set on it before building.
                project.Load(_pathToProjectRootFolder + @"\data\Content.contentproj");
                    project.GlobalProperties.SetProperty("XnaPlatform", "Windows");
                    project.GlobalProperties.SetProperty("Configuration", "Release");
                
                // Errors are cleared before building. A failed engine build is followed by a
                // direct `project.Build`, so the error list can hold messages from both attempts,
                // and it is shown only if both fail.
                logger.Errors.Clear();
                // build the project
                if (!engine.BuildProject(project) && !project.Build())
                {
                    // build failed!
                    MessageBox.Show(string.Join("\n", logger.Errors.ToArray()));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        #region Drag and Drop Code
        private void FormMain_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; any other data is refused, so
            // `FormMain_DragDrop` receives file lists only.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void FormMain_DragDrop(object sender, DragEventArgs e)
        {
            // A project must be open, because the import needs its data folder and project file
            // paths.
            if (!_isProjectLoaded)
            {
                MessageBoxEx.Show(this, "You must first open a project before importing art assets into a project.", "Unable to Import Assets");
                return;
            }

            try
            {
                // `FileDrop` data is an array of path strings, copied into the `ArrayList` the
                // import form takes.
                Array arr = (Array)e.Data.GetData(DataFormats.FileDrop);
                if (null != arr)
                {
                    FormImportAsset fia = new FormImportAsset();
                    ArrayList dragged = new ArrayList();
                    foreach (string s in arr)
                    {
                        dragged.Add(s);
                    }
                    fia.RemoteControl(dragged, _pathToProjectDataFolder,_pathToProjectFile);
                    // The main form is activated again after the import form has handled the drop.
                    Activate();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in DragDrop function: " + ex.Message);
            }
        }
        #endregion

        #region MainMenuCode
        private void menuEditCopy_Click(object sender, EventArgs e)
        {
            // Copy keeps a reference, not a clone, so paste clones the object in whatever state it
            // is in at paste time.
            _copySource = _Game.CurrentlySelectedObject;
        }

        private void menuEditPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing copied, `_copySource` is null; the exception is swallowed, so paste
                // does nothing.
                TorqueObject NewObject = _copySource.CloneT();
                // The clone is named after its own `AutoName`, so its tree entry and name lookups
                // stay apart from the source's.
                NewObject.Name = NewObject.AutoName;

                if (NewObject.Components.FindComponent <T3DSceneComponent>() != null)
                {
                    // Only objects with a scene component are moved, to the camera's current
                    // position; others keep the position cloned from the source.
                    NewObject.Components.FindComponent<T3DSceneComponent>().Position = _Game.Camera.CurrentPosition;
                }
                TorqueObjectDatabase.Instance.Register(NewObject);
                _Game.SelectSceneObject(NewObject);

                RefreshSceneGraphView();
            }
            catch (Exception)
            {
                
            }
        }

        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            // `Modifiers` must equal `Control` exactly, so Ctrl+C and Ctrl+Insert copy, but
            // Ctrl+Shift+C does not.
            if ((e.KeyCode == Keys.C && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Control))
            {
                menuEditCopy_Click(sender, e);
            }

            // Ctrl+V and Shift+Insert both paste.
            if ((e.KeyCode == Keys.V && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Shift))
            {
                menuEditPaste_Click(sender, e);
            }
        }



        private void menuToolsAssetLibrary_Click(object sender, EventArgs e)
        {
            FormAssetLibrary fal = new FormAssetLibrary();
            fal.ShowDialog();
        }
        #endregion





        
    }

    /// <summary>
    /// Collects the error messages raised while building a project.
    /// </summary>
    internal class ErrorLogger : ILogger
    {
        private string parameters;
        private List<string> errors = new List<string>();
        private LoggerVerbosity verbosity = LoggerVerbosity.Normal;

        /// <summary>
        /// Every error the build raises is appended, whatever `Verbosity` is set to; a null event
        /// source leaves the logger unsubscribed.
        /// </summary>
        public void Initialize(IEventSource eventSource)
        {
            if (eventSource != null)
            {
                eventSource.ErrorRaised += new BuildErrorEventHandler(ErrorRaised);
            }
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Only the message text is kept; file and line details are dropped.
        /// </summary>
        private void ErrorRaised(object sender, BuildErrorEventArgs e)
        {
            errors.Add(e.Message);
        }

        /// <summary>
        /// Returns the live list, so callers such as `menuProjectRun_Click` clear and read it
        /// directly.
        /// </summary>
        public List<string> Errors
        {
            get { return errors; }
        }

        string ILogger.Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// `Verbosity` is stored and returned, but nothing in the logger reads it to filter errors.
        /// </summary>
        LoggerVerbosity ILogger.Verbosity
        {
            get { return verbosity; }
            set { verbosity = value; }
        }
    }

    /// <summary>
    /// Converts an Xna Color to and from a packed RGB integer.
    /// </summary>
    public class ColorConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(int))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(int))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only ints are converted here; any other input goes to the base `TypeConverter`,
            // which cannot convert most types.
            if (value is int)
            {
                int rgb = (int)value;
                // Bits 16–23 become red, 8–15 green and 0–7 blue, and the top byte is ignored. For
                // example, 0x336699 gives R 51, G 102, B 153; this three-byte constructor sets
                // alpha to 255.
                return new Microsoft.Xna.Framework.Graphics.Color((byte)((rgb >> 16) & 255), (byte)((rgb >> 8) & 255), (byte)(rgb & 255));
            }
            // Values that are not ints reach the base conversion unchanged.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(int))
            {
                // The value must be an XNA `Color`, or the cast throws.
                Microsoft.Xna.Framework.Graphics.Color color = (Microsoft.Xna.Framework.Graphics.Color)value;
                // Packs the colour back the same way and drops alpha; R 51, G 102, B 153 give
                // 0x336699.
                return (color.R << 16) | (color.G << 8) | color.B;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

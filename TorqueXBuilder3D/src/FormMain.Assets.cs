/*
 * Builds and drives the main form's asset panel. The Create*AssetTree methods turn a dictionary of
 * content file names into folder and file nodes under fixed, named root nodes of treeAssets.
 * AddSelectedAssetFromAssetTree then reads the selected node's Tag or Name and creates scene
 * objects, skies, terrains and materials through _Game. Each material is recorded in three places
 * together: _Game.MaterialsArray, GlobalValues.MaterialsList and the NodeMaterials branch;
 * _arrayTextures collects image paths for the material editor. The tree builders need their named
 * roots to exist in treeAssets, and they must run before file nodes can be added to the scene.
 * SetPropertyGrid fills the property grid and component combo for the object just created, and
 * btnImportAsset_Click opens an import dialog on copies of the asset roots, then builds the
 * project file with MSBuild.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using System.Collections.Generic;
    
    using RenveBex.Torque.Core;
    using RenveBex.Torque.Util;
    using RenveBex.Torque.Materials;
    using RenveBex.Torque.SceneGraph;
    using RenveBex.Torque.T3D;
    using RenveBex.Torque.Platform;

    using Microsoft.Build.BuildEngine;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    using QWhale.Syntax;
    using QWhale.Editor;

    public partial class FormMain : DevComponents.DotNetBar.Office2007Form
    {
        #region Editor Actions

            private void menuToolsManagePlugins_Click(object sender, EventArgs e)
            {
                // Opens the plug-in manager modally on the form's _plugins collection and bar1,
                // and disposes the dialog once it closes, whatever its result.
                FormManagePlugins formPlugins = new FormManagePlugins();
                formPlugins.PlugIns = _plugins;
                formPlugins.DocumentBar = this.bar1;
                formPlugins.ShowDialog();
                formPlugins.Dispose();
            }

      

            /// <summary>
            /// Saves the default layout to disk.
            /// </summary>
            private void SaveDefaultLayout()
            {
                // Writes the DotNetBar layout to Layout.prefs directly inside _pathToApplication;
                // the backslash is added here, so _pathToApplication is expected without a
                // trailing one.
                this.dotNetBarManager.SaveLayout(_pathToApplication + "\\Layout.prefs");
            }

        #endregion

        #region Docking Container
            /// <summary>
            /// Manages the case in which a user closes a docking container by clicking its tab close button
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void barDockingContainer_DockTabClosing(object sender, DevComponents.DotNetBar.DockTabClosingEventArgs e)
            {
                // Unchecks the View menu item that matches the closing container, so the menu
                // shows that panel as hidden; a container with any other name is ignored and
                // nothing changes.
                switch (e.DockContainerItem.Name)
                {
                    case "dockContainerAssets":
                        this.menuViewShowAssets.Checked = false;
                        break;
                    case "dockContainerProperties":
                        this.menuViewShowProperties.Checked = false;
                        break;
                    case "dockContainerComponents":
                        this.menuViewShowComponents.Checked = false;
                        break;
                    case "dockContainerScene":
                        this.menuViewShowSceneExplorer.Checked = false;
                        break;
                }
            }
        #endregion

        #region Tree Excutable Methods
            /// <summary>
            /// Creates the asset tree based on the content of the input param.
            /// Tries to keep folder structure of the assets, by splitting string on "\".
            /// </summary>
            /// <param name="ContentFiles">ArrayList of filenames.</param>
            public void CreateModelAssetTree(Dictionary<string, bool> ContentFiles)
            {
                ArrayList nodesCollected = new ArrayList();
                ArrayList nodesNeeded = new ArrayList();
                string path;
                string name;
                string strPath;

                TreeNode currentParentNode;
                TreeNode newNode;
                TreeNode folderNode;
                TreeNode[] node;

                int startPos = 0;
                int endPos = 0;

                TreeNodeData nodeData;

                //the first node was getting re-added I'm guessing due to the module functionality, This clears he nodes out first to make sure we don't double
                //the default nodes
                treeAssets.Nodes.Find("NodeRootModels", true)[0].Nodes.Clear();

                // The root's children were just cleared, so each call rebuilds this branch from
                // the keys of ContentFiles alone and ignores their bool values. Find with [0]
                // expects a node named NodeRootModels somewhere in treeAssets; without one,
                // indexing the empty array throws.
                foreach (string filename in ContentFiles.Keys)
                {
                    // The extension test is case-insensitive because the name is lowered first, so
                    // "Chair.DTS" passes; every other file is skipped.
                    if (filename.ToLower().EndsWith(".dts") || filename.ToLower().EndsWith(".x") || filename.ToLower().EndsWith(".fbx") || filename.ToLower().EndsWith(".xsi"))
                    {
                        // asset is the text after the last backslash, or the whole name when there
                        // is none, since LastIndexOf then gives -1 and the substring starts at 0.
                        string asset = filename.Substring(filename.LastIndexOf("\\") + 1);
                        // path starts just after the backslash in front of the first "\data"; for
                        // "x\data\models\a.dts" it is "data\models\a.dts". Without "\data",
                        // IndexOf gives -1 and path is the whole filename.
                        path = filename.Substring(filename.IndexOf("\\data") + 1);
                        newNode = new TreeNode(asset, 15, 15);

                        // Each file starts its walk at the root again, so folders shared by
                        // several files are matched rather than added twice.
                        currentParentNode = treeAssets.Nodes.Find("NodeRootModels", true)[0];
                        startPos = 0;
                        endPos = 0;
                        // vendors/renvebex/models/chair/shapemesh.dts
                        int folderPathLength = filename.IndexOf(asset) - 8;
                        // strPath skips the first seven characters and stops before the backslash
                        // ahead of asset. For "assets\models\chair\shape.dts", IndexOf(asset) is
                        // 20, so folderPathLength is 12 and strPath is "models\chair". A length of
                        // zero or less leaves strPath empty, and the model goes straight under the
                        // root.
                        if(folderPathLength > 0)
                            strPath = filename.Substring(7, folderPathLength);
                        else
                            strPath = "";

                        // Walks strPath one character at a time; each backslash, and the last
                        // character, closes a segment that began at startPos, and that segment
                        // becomes one folder level below the current parent. For "models\chair"
                        // this yields "models" and then "chair".
                        for (endPos = 0; endPos < strPath.Length; endPos++)
                        {
                            if (strPath[endPos] == '\\' || endPos == strPath.Length - 1)
                            {
                                // At the last character the segment includes that character, hence
                                // the +1; at a separator the separator itself is left out.
                                if (endPos == strPath.Length - 1)
                                    name = strPath.Substring(startPos, endPos - startPos + 1);
                                else
                                    name = strPath.Substring(startPos, endPos - startPos);

                                // The next name starts past the separator; the for loop moves
                                // endPos there, so a one-character last name is closed too.
                                startPos = endPos + 1;

                                // create a new node
                                folderNode = new TreeNode(name, 0, 0);
                                // The prefix node_model_ keeps folder keys apart from the
                                // NodeUserModel_ file keys set below and from the dynamic tree's
                                // node_dynamicmodel_ folders.
                                folderNode.Name = "node_model_" + name;

                                // if a node already exists with this name under the current parent, make it the current parent
                                node = currentParentNode.Nodes.Find(folderNode.Name, false);
                                // Find searches only direct children, so the same folder name at
                                // two depths gives two separate nodes, while a repeat at the same
                                // level reuses the existing node and descends into it.
                                if (node.Length == 0)
                                {
                                    // add this to the previous current parent
                                    currentParentNode.Nodes.Add(folderNode);

                                    // make this the current parent
                                    currentParentNode = folderNode;
                                }
                                else
                                    currentParentNode = node[0];
                            }
                        }

                        // Folder nodes get no Tag; only file nodes carry TreeNodeData, which is
                        // how AddSelectedAssetFromAssetTree tells files from folders.
                        nodeData = new TreeNodeData();
                        nodeData.Type = TreeNodeType.Model;
                        // The stored filename is rebuilt from the runtime folder and the part of
                        // the key after the first "\data", not taken from the dictionary key as
                        // given.
                        nodeData.Filename = _pathToProjectRuntimeFolder + "\\data\\" + path;
                        newNode.Tag = nodeData;
                        // Two models with the same file name in different folders get the same
                        // key; TreeNodeCollection accepts duplicate keys, and Find returns all of
                        // them.
                        newNode.Name = "NodeUserModel_" + asset;

                        // add the model node to the parent node
                        currentParentNode.Nodes.Add(newNode);
                        // ModelsList receives the relative path; this method clears the tree
                        // branch but not this list.
                        RenveBex.Torque.forms.GlobalValues.ModelsList.Add(path);

                    }
                }
            }
            /// <summary>
            /// Creates the dynamic asset tree based on the content of the input param.
            /// Tries to keep folder structure of the assets, by splitting string on "\".
            /// </summary>
            /// <param name="ContentFiles">ArrayList of filenames.</param>
            public void CreateDynamicModelAssetTree(Dictionary<string, bool> ContentFiles)
            {
                ArrayList nodesCollected = new ArrayList();
                ArrayList nodesNeeded = new ArrayList();
                string path;
                string name;
                string strPath;

                TreeNode currentParentNode;
                TreeNode newNode;
                TreeNode folderNode;
                TreeNode[] node;

                int startPos = 0;
                int endPos = 0;

                TreeNodeData nodeData;

                //the first node was getting re-added I'm guessing due to the module functionality, This clears he nodes out first to make sure we don't double
                //the default nodes
                treeAssets.Nodes.Find("NodeRootDynamicModels", true)[0].Nodes.Clear();

                // Same walk as CreateModelAssetTree, but under NodeRootDynamicModels and with
                // node_dynamicmodel_ folder keys; AddSelectedAssetFromAssetTree checks those names
                // to turn ".dts" files into dynamic meshes.
                foreach (string filename in ContentFiles.Keys)
                {
                    // Same case-insensitive filter as the static model tree, so both trees accept
                    // exactly the same extensions.
                    if (filename.ToLower().EndsWith(".dts") || filename.ToLower().EndsWith(".x") || filename.ToLower().EndsWith(".fbx") || filename.ToLower().EndsWith(".xsi"))
                    {
                        string asset = filename.Substring(filename.LastIndexOf("\\") + 1);
                        path = filename.Substring(filename.IndexOf("\\data") + 1);
                        newNode = new TreeNode(asset, 15, 15);

                        currentParentNode = treeAssets.Nodes.Find("NodeRootDynamicModels", true)[0];
                        startPos = 0;
                        endPos = 0;
                        // vendors/renvebex/models/chair/shapemesh.dts
                        int folderPathLength = filename.IndexOf(asset) - 8;
                        // Drops the first seven characters and the backslash before asset, as in
                        // CreateModelAssetTree; an empty result puts the model directly under
                        // NodeRootDynamicModels.
                        if(folderPathLength > 0)
                            strPath = filename.Substring(7, folderPathLength);
                        else
                            strPath = "";

                        for (endPos = 0; endPos < strPath.Length; endPos++)
                        {
                            if (strPath[endPos] == '\\' || endPos == strPath.Length - 1)
                            {
                                if (endPos == strPath.Length - 1)
                                    name = strPath.Substring(startPos, endPos - startPos + 1);
                                else
                                    name = strPath.Substring(startPos, endPos - startPos);

                                startPos = endPos + 1;

                                // create a new node
                                folderNode = new TreeNode(name, 0, 0);
                                // The Model case later matches this prefix with StartsWith to
                                // route ".dts" files to CreateDynamicMesh, so renaming it changes
                                // which mesh type gets created.
                                folderNode.Name = "node_dynamicmodel_" + name;

                                // if a node already exists with this name under the current parent, make it the current parent
                                node = currentParentNode.Nodes.Find(folderNode.Name, false);
                                if (node.Length == 0)
                                {
                                    // add this to the previous current parent
                                    currentParentNode.Nodes.Add(folderNode);

                                    // make this the current parent
                                    currentParentNode = folderNode;
                                }
                                else
                                    currentParentNode = node[0];
                            }
                        }

                        nodeData = new TreeNodeData();
                        nodeData.Type = TreeNodeType.Model;
                        // Filename has the same form as in the static tree, so the two trees
                        // differ only in where the node sits and in its keys.
                        nodeData.Filename = _pathToProjectRuntimeFolder + "\\data\\" + path;
                        newNode.Tag = nodeData;
                        // NodeUserDynamicModel_ keys keep these file nodes apart from the static
                        // tree's NodeUserModel_ ones.
                        newNode.Name = "NodeUserDynamicModel_" + asset;

                        // add the model node to the parent node
                        currentParentNode.Nodes.Add(newNode);
                        // Dynamic models go into the same ModelsList as static ones, and this
                        // method does not clear that list either.
                        RenveBex.Torque.forms.GlobalValues.ModelsList.Add(path);

                    }
                }
            }


            /// <summary>
            /// Creates the asset tree based on the content of the input param.
            /// Tries to keep folder structure of the assets, by splitting string on "\".
            /// </summary>
            /// <param name="ContentFiles">ArrayList of filenames.</param>
            public void CreateImageAssetTree(Dictionary<string, bool> ContentFiles)
            {
                ArrayList nodesCollected = new ArrayList();
                ArrayList nodesNeeded = new ArrayList();
                string path;
                string name;
                string strPath;

                TreeNode currentParentNode;
                TreeNode newNode;
                TreeNode folderNode;
                TreeNode[] node;

                int startPos = 0;
                int endPos = 0;

                TreeNodeData nodeData;

                // Clearing comes before the loop, so images from an earlier call leave the tree;
                // _arrayTextures is not cleared here.
                treeAssets.Nodes.Find("NodeImages", true)[0].Nodes.Clear();

                foreach (string filename in ContentFiles.Keys)
                {
                    // Unlike the model filters, this test is case-sensitive, so "wall.PNG" or
                    // "photo.jpeg" is skipped.
                    if (filename.EndsWith(".png") || filename.EndsWith(".jpg"))
                    {

                        string asset = filename.Substring(filename.LastIndexOf("\\") + 1);
                        // The full key is kept as path, with no "\data" trimming, and is later
                        // appended after the project root's data folder.
                        path = filename;
                        newNode = new TreeNode(asset, 15, 15);

                        // For "textures\stone\wall.png" the folder part is the text before the
                        // backslash ahead of asset, "textures\stone", giving folder textures and
                        // then stone inside it. A bare "wall.png" gets the single folder "Images"
                        // instead of sitting under the root.
                        currentParentNode = treeAssets.Nodes.Find("NodeImages", true)[0];
                        startPos = 0;
                        endPos = 0;
                        // vendors/renvebex/models/chair/shapemesh.dts
                        if (filename != asset)
                            strPath = filename.Substring(0, filename.IndexOf(asset) - 1);
                        else
                            strPath = @"Images";

                        // Same segment walk as the model trees, with folder keys prefixed
                        // node_image_.
                        for (endPos = 0; endPos < strPath.Length; endPos++)
                        {
                            if (strPath[endPos] == '\\' || endPos == strPath.Length - 1)
                            {
                                if (endPos == strPath.Length - 1)
                                    name = strPath.Substring(startPos, endPos - startPos + 1);
                                else
                                    name = strPath.Substring(startPos, endPos - startPos);

                                startPos = endPos + 1;

                                // create a new node
                                folderNode = new TreeNode(name, 0, 0);
                                folderNode.Name = "node_image_" + name;

                                // if a node already exists with this name under the current parent, make it the current parent
                                node = currentParentNode.Nodes.Find(folderNode.Name, false);
                                // Existing folders under the current parent are reused, so images
                                // in the same folder share one folder node.
                                if (node.Length == 0)
                                {
                                    // add this to the previous current parent
                                    currentParentNode.Nodes.Add(folderNode);

                                    // make this the current parent
                                    currentParentNode = folderNode;
                                }
                                else
                                    currentParentNode = node[0];
                            }
                        }

                        // Image nodes are typed Texture, which AddSelectedAssetFromAssetTree
                        // answers by opening the material editor on the file.
                        nodeData = new TreeNodeData();
                        nodeData.Type = TreeNodeType.Texture;
                        // Images resolve under _pathToProjectRootFolder, whereas models and sounds
                        // resolve under _pathToProjectRuntimeFolder.
                        nodeData.Filename = _pathToProjectRootFolder + "\\data\\" + path;
                        newNode.Tag = nodeData;
                        // After the node is added, its full filename also goes into
                        // _arrayTextures, the list handed to each material editor as Filenames.
                        newNode.Name = "NodeUserImage_" + asset;

                        // add the model node to the parent node
                        currentParentNode.Nodes.Add(newNode);

                        // adding texture to collected array for material editor
                        _arrayTextures.Add(nodeData.Filename);
                        
                    }
                }
            }

            /// <summary>
            /// Creates the asset tree based on the content of the input param.
            /// Tries to keep folder structure of the assets, by splitting string on "\".
            /// </summary>
            /// <param name="ContentFiles">ArrayList of filenames.</param>
            public void CreateAudioAssetTree(Dictionary<string, bool> ContentFiles)
            {
                ArrayList nodesCollected = new ArrayList();
                ArrayList nodesNeeded = new ArrayList();
                string path;

                TreeNode newNode, parentNode;
                TreeNodeData nodeData;

                // Sounds form a flat list: no folder nodes are built, whatever folder part the key
                // has, and clearing first keeps repeated calls from doubling entries.
                treeAssets.Nodes.Find("NodeSounds", true)[0].Nodes.Clear();

                foreach (string filename in ContentFiles.Keys)
                {
                    // Case-sensitive: only names ending exactly in ".wav" are listed.
                    if (filename.EndsWith(".wav"))
                    {
                        string asset = filename.Substring(filename.LastIndexOf("\\") + 1);
                        // Same "\data" trimming as the model trees, so Filename resolves under the
                        // runtime data folder.
                        path = filename.Substring(filename.IndexOf("\\data") + 1);
                        newNode = new TreeNode(asset, 4, 4);

                        parentNode = treeAssets.Nodes.Find("NodeSounds", true)[0];

                        nodeData = new TreeNodeData();
                        nodeData.Type = TreeNodeType.Sound;
                        nodeData.Filename = _pathToProjectRuntimeFolder + "\\data\\" + path;
                        newNode.Tag = nodeData;
                        // Sound nodes are typed Sound; neither switch in
                        // AddSelectedAssetFromAssetTree has a case for that type or for these
                        // names, so adding one creates no object.
                        newNode.Name = "NodeUserSound_" + asset;

                        // add the model node to the parent node
                        parentNode.Nodes.Add(newNode);
                    }
                }
            }
        #endregion

        #region Asset Buttons
            /// <summary>
            /// Triggered when a user wants to add an object to the scene.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
        private void btnAddAsset_Click(object sender, EventArgs e)
            {
                // Same path as a double-click on a tree node.
                AddSelectedAssetFromAssetTree();
            }

            /// <summary>
            /// Empties all three material stores together, so none of them keeps entries that the
            /// others have dropped; AddMaterialNode fills them back one material at a time.
            /// </summary>
            public void ClearMaterialsList()
            {
                _Game.MaterialsArray.Clear();
                RenveBex.Torque.forms.GlobalValues.MaterialsList.Clear();

                
                // Find with [0] expects the NodeMaterials node to exist; only its children are
                // removed, so the root stays for later additions.
                TreeNode materialNodes = treeAssets.Nodes.Find("NodeMaterials", true)[0];

                materialNodes.Nodes.Clear();

            }
            /// <summary>
            /// Registers an already built material without opening the editor; the terrain case
            /// uses this for its detail material.
            /// </summary>
            public void AddMaterialNode(RenderMaterial material)
            {
                // The same material goes into _Game.MaterialsArray, the global list and the tree,
                // in that order. This node's data carries the material instance.
                _Game.MaterialsArray.Add(material);
                
                //Create a node
                TreeNode materialNode = new TreeNode(material.Name, 18, 18);
                // The key uses material.Name, so two materials with the same name share a key;
                // both nodes stay in the tree.
                materialNode.Name = "NodeMaterials_" + material.Name;
                TreeNodeData _materialData = new TreeNodeData();
                _materialData.Type = TreeNodeType.MaterialData;
                // Data holds the material object itself, which the MaterialData case later casts
                // back to RenderMaterial.
                _materialData.Data = material;
                materialNode.Tag = _materialData;
            
                //add the node to the tree vew
                TreeNode materialNodes = treeAssets.Nodes.Find("NodeMaterials", true)[0];
                RenveBex.Torque.forms.GlobalValues.MaterialsList.Add(material);
                materialNodes.Nodes.Add(materialNode);
                
            }
            /// <summary>
            /// Dispatches twice on the selected node: first on the TreeNodeData type in its Tag,
            /// for files and materials, then on its Name, for built-in entries such as skies,
            /// terrains, lights and primitives. A node matches both only if it has a Tag and one of
            /// the fixed names.
            /// </summary>
            public void AddSelectedAssetFromAssetTree()
            {
                try
                {

                    // Returning here leaves the method at once, so the scene view refresh after
                    // the catch does not run when no node is selected.
                    if (treeAssets.SelectedNode == null)
                        return;

                    // The scene is marked unsaved before anything is created, so it stays marked
                    // even when the node leads to no new object or creation throws.
                    _isSceneSaved = false;

                    // Folder and root nodes have a null Tag and skip the first switch; a Tag of
                    // any other type would make this cast throw, which the catch reports.
                    TreeNodeData nodeData = (TreeNodeData)(treeAssets.SelectedNode.Tag);

                    if (nodeData != null)
                    {
                        switch (nodeData.Type)
                        {
                            #region Base Object Type
                            case TreeNodeType.Model:
                                // A ".dts" file under the dynamic root, directly or in one of its
                                // folders, becomes a dynamic mesh. ".x" and ".fbx" always become
                                // XNA meshes, and ".xsi" is listed but creates nothing here.
                                if (nodeData.Filename.ToLower().EndsWith(".dts"))
                                {
                                    // Only the immediate parent's Name is checked; the dynamic
                                    // tree gives its root and every folder a matching name, so
                                    // nesting depth does not matter.
                                    if (treeAssets.SelectedNode.Parent.Name == "NodeRootDynamicModels" || treeAssets.SelectedNode.Parent.Name.StartsWith("node_dynamicmodel_"))
                                        _Game.CreateDynamicMesh(nodeData.Filename);
                                    else
                                        _Game.CreateMesh(nodeData.Filename);
                                }
                                else if (nodeData.Filename.ToLower().EndsWith(".x") || nodeData.Filename.ToLower().EndsWith(".fbx"))
                                    _Game.CreateXnaMesh(nodeData.Filename);

                                //we want to update the property editor with the new objects properties.
                                SetPropertyGrid(_Game.CurrentlySelectedObject);
                                // After any model, including an ".xsi" one that created nothing,
                                // the grid shows _Game.CurrentlySelectedObject and the camera's
                                // scene group moves by eight times the camera transform's Down
                                // vector.
                                _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 8;
                                    break;
                            

                            case TreeNodeType.Texture:
                                //view texture in material editor
                                FormMaterialEditor formMatEd = new FormMaterialEditor();
                                // The editor opens on this image and also receives the whole
                                // _arrayTextures list.
                                formMatEd.Filename = nodeData.Filename;
                                formMatEd.Filenames = _arrayTextures;
                                    // Only OK adds a material; any other result just disposes the
                                    // editor.
                                    if (formMatEd.ShowDialog() == DialogResult.OK)
                                {                     
                                        // These steps match AddMaterialNode, except that the node
                                        // text and key come from formMatEd.MaterialName rather
                                        // than from the instance's Name.
                                        _Game.MaterialsArray.Add(formMatEd.MaterialInstance);

                                            //Create a node
                                            TreeNode newMaterialNode = new TreeNode(formMatEd.MaterialName, 18, 18);

                                            newMaterialNode.Name = "NodeMaterials_" + formMatEd.MaterialName;

                                            TreeNodeData materialData = new TreeNodeData();
                                            materialData.Type = TreeNodeType.MaterialData;
                                            materialData.Data = formMatEd.MaterialInstance;

                                            newMaterialNode.Tag = materialData;

                                            //add the node to the tree vew
                                            TreeNode materialNodes = treeAssets.Nodes.Find("NodeMaterials", true)[0];
                                RenveBex.Torque.forms.GlobalValues.MaterialsList.Add(formMatEd.MaterialInstance);
                                            materialNodes.Nodes.Add(newMaterialNode);
                                            // Selecting the new node moves the tree's selection
                                            // from the image to the material just made.
                                            treeAssets.SelectedNode = newMaterialNode;


                                        }
                                // Disposed on every result, after the material, if any, has been
                                // stored.
                                formMatEd.Dispose();

                                break;
                            #endregion

                                #region  Modfiy Material Data
                                case TreeNodeType.MaterialData:
                                // Material nodes come from AddMaterialNode or the Texture case,
                                // and both store a RenderMaterial in Data, which the cast below
                                // depends on.
                                FormMaterialEditor EditformMatEd = new FormMaterialEditor();
                                EditformMatEd.Filenames = _arrayTextures;
                                // The editor receives the instance stored on the node.
                                EditformMatEd.MaterialInstance = ((RenderMaterial)nodeData.Data);
                                    // On OK only the selected node changes: its text takes the new
                                    // name and its Data the returned instance, while its Name key
                                    // keeps the name it was created with.
                                    if (EditformMatEd.ShowDialog() == DialogResult.OK)
                                {   
                                    treeAssets.SelectedNode.Text = EditformMatEd.MaterialName;
                                    ((TreeNodeData)treeAssets.SelectedNode.Tag).Data = EditformMatEd.MaterialInstance;
                                        }
                                EditformMatEd.Dispose();
                                break;
                                #endregion
                        }
                    }

                    // This second switch runs whatever the first did; file and material nodes have
                    // generated names that match none of these cases, so only the built-in nodes
                    // act here.
                    switch (treeAssets.SelectedNode.Name)
                    {
                                #region Skies
                                //For Rendering Skies we need to import the texture (.jpg) assets (a bitmap texture for each side of the sky box 
                                // There are 6 sky box textures total, one for each side of the box, (front, back, top, bottom, left and right)
                                // They follow a specific naming convention. Sky Prefix + side of box + .jpg
                                // For example: Dusk_back.jpg, Dusk_bottom.jpg......And so on
                                    case "nodeSkyDusk":
                                        // The six paths follow the prefix_side.jpg pattern under
                                        // the application's own data\skies folder; the sky cases
                                        // differ only in that prefix.
                                        ArrayList imagesDuskFiles = new ArrayList();
                                        imagesDuskFiles.Add((_pathToApplicationData + @"\data\skies\dusk_back.jpg"));
                                        imagesDuskFiles.Add((_pathToApplicationData + @"\data\skies\dusk_bottom.jpg"));
                                        imagesDuskFiles.Add(_pathToApplicationData + @"\data\skies\dusk_front.jpg");
                                        imagesDuskFiles.Add(_pathToApplicationData + @"\data\skies\dusk_left.jpg");
                                        imagesDuskFiles.Add(_pathToApplicationData + @"\data\skies\dusk_right.jpg");
                                        imagesDuskFiles.Add(_pathToApplicationData + @"\data\skies\dusk_top.jpg");

                                        FormImportAsset formImportSkyDusk = new FormImportAsset();
                                        // The files go to RemoteControl with the project's skies
                                        // folder and the project file before the sky is created.
                                        formImportSkyDusk.RemoteControl(imagesDuskFiles, _pathToProjectDataFolder + @"\skies", _pathToProjectFile);

                                        // CreateSky gets the application data folder and the
                                        // prefix, not the project's copy of the files.
                                        _Game.CreateSky(_pathToApplicationData, "dusk");

                                        // The as cast gives null when the current object is not a
                                        // Sky, and SetPropertyGrid then returns without touching
                                        // the grid.
                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sky);

                                        break;
                                    case "nodeSkyBright":
                                        ArrayList imagesBrightFiles = new ArrayList();
                                        imagesBrightFiles.Add((_pathToApplicationData + @"\data\skies\bright_back.jpg"));
                                        imagesBrightFiles.Add((_pathToApplicationData + @"\data\skies\bright_bottom.jpg"));
                                        imagesBrightFiles.Add(_pathToApplicationData + @"\data\skies\bright_front.jpg");
                                        imagesBrightFiles.Add(_pathToApplicationData + @"\data\skies\bright_left.jpg");
                                        imagesBrightFiles.Add(_pathToApplicationData + @"\data\skies\bright_right.jpg");
                                        imagesBrightFiles.Add(_pathToApplicationData + @"\data\skies\bright_top.jpg");

                                        FormImportAsset formImportSkyBright = new FormImportAsset();
                                        formImportSkyBright.RemoteControl(imagesBrightFiles, _pathToProjectDataFolder + @"\skies", _pathToProjectFile);

                                        _Game.CreateSky(_pathToApplicationData, "bright");

                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sky);

                                        break;
                                    case "nodeSkyNight":
                                        ArrayList imagesNightFiles = new ArrayList();
                                        imagesNightFiles.Add((_pathToApplicationData + @"\data\skies\night_back.jpg"));
                                        imagesNightFiles.Add((_pathToApplicationData + @"\data\skies\night_bottom.jpg"));
                                        imagesNightFiles.Add(_pathToApplicationData + @"\data\skies\night_front.jpg");
                                        imagesNightFiles.Add(_pathToApplicationData + @"\data\skies\night_left.jpg");
                                        imagesNightFiles.Add(_pathToApplicationData + @"\data\skies\night_right.jpg");
                                        imagesNightFiles.Add(_pathToApplicationData + @"\data\skies\night_top.jpg");

                                        FormImportAsset formImportSkyNight = new FormImportAsset();
                                        formImportSkyNight.RemoteControl(imagesNightFiles, _pathToProjectDataFolder + @"\skies", _pathToProjectFile);

                                        _Game.CreateSky(_pathToApplicationData, "night");

                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sky);

                                        break;
                                    case "nodeSkyStorm":
                                        ArrayList imagesStormFiles = new ArrayList();
                                        imagesStormFiles.Add((_pathToApplicationData + @"\data\skies\storm_back.jpg"));
                                        imagesStormFiles.Add((_pathToApplicationData + @"\data\skies\storm_bottom.jpg"));
                                        imagesStormFiles.Add(_pathToApplicationData + @"\data\skies\storm_front.jpg");
                                        imagesStormFiles.Add(_pathToApplicationData + @"\data\skies\storm_left.jpg");
                                        imagesStormFiles.Add(_pathToApplicationData + @"\data\skies\storm_right.jpg");
                                        imagesStormFiles.Add(_pathToApplicationData + @"\data\skies\storm_top.jpg");

                                        FormImportAsset formImportSkyStorm = new FormImportAsset();
                                        formImportSkyStorm.RemoteControl(imagesStormFiles, _pathToProjectDataFolder + @"\skies", _pathToProjectFile);

                                        _Game.CreateSky(_pathToApplicationData, "storm");

                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sky);

                                        break;
                                    case "nodeSkySurreal":
                                        ArrayList imagesSurrealFiles = new ArrayList();
                                        imagesSurrealFiles.Add((_pathToApplicationData + @"\data\skies\surreal_back.jpg"));
                                        imagesSurrealFiles.Add((_pathToApplicationData + @"\data\skies\surreal_bottom.jpg"));
                                        imagesSurrealFiles.Add(_pathToApplicationData + @"\data\skies\surreal_front.jpg");
                                        imagesSurrealFiles.Add(_pathToApplicationData + @"\data\skies\surreal_left.jpg");
                                        imagesSurrealFiles.Add(_pathToApplicationData + @"\data\skies\surreal_right.jpg");
                                        imagesSurrealFiles.Add(_pathToApplicationData + @"\data\skies\surreal_top.jpg");
                                        FormImportAsset formImportSkySurreal = new FormImportAsset();
                                        formImportSkySurreal.RemoteControl(imagesSurrealFiles, _pathToProjectDataFolder + @"\skies", _pathToProjectFile);

                                        _Game.CreateSky(_pathToApplicationData, "surreal");

                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sky);

                                        break;
                                    case "nodeSkySpace":
                                        ArrayList imagesSpaceFiles = new ArrayList();
                                        imagesSpaceFiles.Add((_pathToApplicationData + @"\data\skies\space_back.jpg"));
                                        imagesSpaceFiles.Add((_pathToApplicationData + @"\data\skies\space_bottom.jpg"));
                                        imagesSpaceFiles.Add(_pathToApplicationData + @"\data\skies\space_front.jpg");
                                        imagesSpaceFiles.Add(_pathToApplicationData + @"\data\skies\space_left.jpg");
                                        imagesSpaceFiles.Add(_pathToApplicationData + @"\data\skies\space_right.jpg");
                                        imagesSpaceFiles.Add(_pathToApplicationData + @"\data\skies\space_top.jpg");
                                        FormImportAsset formImportSkySpace = new FormImportAsset();
                                        formImportSkySpace.RemoteControl(imagesSpaceFiles, _pathToProjectDataFolder + @"\skies", _pathToProjectFile);

                                        _Game.CreateSky(_pathToApplicationData, "space");

                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sky);

                                        break;
                                #endregion

                                    case "nodeSun":
                                        // The sun is created from the application data folder,
                                        // with no files passed to an import form, unlike the
                                        // skies.
                                        _Game.CreateSun(_pathToApplicationData);
                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.Sun);

                                        break;
                                    // Spawner and trigger are created without the camera move that
                                    // lights and primitives make.
                                    case "nodeSpawner":
                                        _Game.CreateSpawner();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);
                                        break;
                                    case "nodeTrigger":
                                        _Game.CreateTrigger();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);
                                        break;
                                    #region Terrain Materials
                                    case "nodeTerrain":
                                        // The wait cursor is reset at the end of this case, or by
                                        // the catch below when an exception skips that.
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                        // Three files go to the import form: the detail texture,
                                        // the terrain file and a lightmap, all from the
                                        // application's data\terrains folder.
                                        ArrayList terrainFiles = new ArrayList();
                                        terrainFiles.Add((_pathToApplicationData + @"\data\terrains\SandDetail01.jpg"));
                                        terrainFiles.Add((_pathToApplicationData + @"\data\terrains\terrain.ter"));
                                        terrainFiles.Add((_pathToApplicationData + @"\data\terrains\lightmap.png"));
                                        
                                        FormImportAsset formImportTerrain = new FormImportAsset();
                                        formImportTerrain.RemoteControl(terrainFiles, _pathToProjectDataFolder + @"\terrains", _pathToProjectFile);

                                        // set up our terrain material
                                        DetailMaterial detailMaterial = new DetailMaterial();

                                        detailMaterial.Name = "TerrainDetailMaterial";
                                        
                                        // The texture name has forward slashes and no extension,
                                        // unlike the backslashed full paths used elsewhere in this
                                        // method.
                                        detailMaterial.TextureFilename = "data/terrains/SandDetail01";
                                        detailMaterial.DetailTextureRepeat = 256;


                                        // The material is registered in all three stores before
                                        // CreateTGETerrain receives it, so the NodeMaterials
                                        // branch lists it even if terrain creation then throws.
                                        AddMaterialNode(detailMaterial);

                                        _Game.CreateTGETerrain(_pathToApplicationData, detailMaterial);

                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.XTerrain);

                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                        break;

                                    case "NodeAtlasTerrain":
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                        ArrayList atlasTerrainFiles = new ArrayList();
                                        // Atlas terrain uses a raw file and two images;
                                        // CreateAtlasTerrain gets only the application data
                                        // folder, not a material.
                                        atlasTerrainFiles.Add(_pathToApplicationData + @"\data\terrains\terrain.raw");
                                        atlasTerrainFiles.Add(_pathToApplicationData + @"\data\terrains\terrainLM.jpg");
                                        atlasTerrainFiles.Add(_pathToApplicationData + @"\data\terrains\terrainTX.jpg");

                                        FormImportAsset formImportAtlasTerrain = new FormImportAsset();
                                        formImportAtlasTerrain.RemoteControl(atlasTerrainFiles, _pathToProjectDataFolder + @"\terrains", _pathToProjectFile);

                                        _Game.CreateAtlasTerrain(_pathToApplicationData);
                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.XTerrain);
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                        break;
                                    #endregion
                                    #region Procedural Terrain
                                    case "NodeProcTerrain":
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                        ArrayList proceduralTerrainFiles = new ArrayList();
                                        proceduralTerrainFiles.Add(_pathToApplicationData + @"\data\terrains\Desert01.png");

                                        FormImportAsset formImportProceduralTerrain = new FormImportAsset();
                                        formImportProceduralTerrain.RemoteControl(proceduralTerrainFiles, _pathToProjectDataFolder + @"\terrains", _pathToProjectFile);

                                        // Procedural terrain sends one image to the import form
                                        // and, like the atlas case, adds no material node.
                                        _Game.CreateProceduralTerrain(_pathToApplicationData);
                                        SetPropertyGrid(_Game.CurrentlySelectedObject as RenveBex.Torque.T3D.XTerrain);
                                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                        break;
                                    #endregion
                                    #region Lighting

                                    case "NodePointLight":
                                        _Game.CreatePointLightObject();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);

                                        // Lights, the particle effect, primitives and the blank
                                        // object all shift the camera by five times the Down
                                        // vector, against eight for models.
                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;
                                        break;

                                    case "NodeDirectionalLight":
                                        _Game.CreateDirectionalLightObject();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);

                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;
                                        break;

                                    case "NodeDefaultParticleEffect":

                                        // The particle effect is the only one of these creations
                                        // that receives the application data folder.
                                        _Game.CreateParticleEffect(_pathToApplicationData);
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);


                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;
                                        break;
                                    #endregion

                                    #region Primitive Shapes
                                    case "NodeBox":
                                        _Game.CreateBox();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);

                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;
                                        break;
                                    case "NodeSphere":
                                        _Game.CreateSphere();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);

                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;
                                        break;
                                    case "NodePlane":
                                        _Game.CreatePlane();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);
                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;

                                        break;

                                    #endregion

                                    #region Blank Torque Object
                                    case "NodeTorqueObject":
                                        _Game.CreateBlankObject();
                                        SetPropertyGrid(_Game.CurrentlySelectedObject);

                                        _Game.Camera.SceneGroup.Position += _Game.Camera.Transform.Down * 5;
                                        break;

                                    #endregion
                    }
                    
                }
                catch (System.Exception ex)
                {
                    // Resets the cursor first, so a terrain case that threw does not leave the
                    // wait cursor showing, then reports the message without rethrowing.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageBoxEx.Show(this, "Unable to add the selected asset. " + ex.Message, "Unable to Add Asset");
                }

                // This runs on every path, including early returns from the try block and
                // reported exceptions. The scene view therefore refreshes even when nothing was
                // added.
                RefreshSceneGraphView();
            }

            /// <summary>
            /// Acts on treeAssets.SelectedNode, not on e.Node, exactly as the add button does.
            /// </summary>
            private void treeAssets_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
            {
                AddSelectedAssetFromAssetTree();
            }

            /// <summary>
            /// When the user clicks the import assets button the built in Filer window to import the file
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnImportAsset_Click(object sender, EventArgs e)
            {
                try
                {

                
                // The import dialog gets clones of the model, image and sound roots;
                // TreeNode.Clone copies each node with its children, so changes in the dialog's
                // tree leave treeAssets as it is.
                FormImportAsset formImport = new FormImportAsset();
                TreeNode[] nodeModels = treeAssets.Nodes.Find("NodeRootModels", true);
                // Find returns an empty array, not null, when nothing matches, so the Length test
                // is what skips a missing root.
                if (nodeModels != null && nodeModels.Length > 0)
                {
                    TreeNode nodeCopy = (TreeNode)nodeModels[0].Clone();
                    formImport.AssetsTree.Nodes.Add(nodeCopy);
                }

                TreeNode[] nodeImages = treeAssets.Nodes.Find("NodeImages", true);
                if (nodeImages != null && nodeImages.Length > 0)
                {
                    TreeNode nodeCopy = (TreeNode)nodeImages[0].Clone();
                    formImport.AssetsTree.Nodes.Add(nodeCopy);
                }

                TreeNode[] nodeSounds = treeAssets.Nodes.Find("NodeSounds", true);
                if (nodeSounds != null && nodeSounds.Length > 0)
                {
                    TreeNode nodeCopy = (TreeNode)nodeSounds[0].Clone();
                    formImport.AssetsTree.Nodes.Add(nodeCopy);
                }

                formImport.ProjectFile = _pathToProjectFile;
                formImport.ProjectDataFolder = _pathToProjectDataFolder;

                //get the new build engine

                if (formImport.ShowDialog() == DialogResult.OK)
                {

                
                try
                {
                // The MSBuild engine uses the running framework's runtime directory as its
                // binaries path, then builds the project file at _pathToProjectFile.
                Engine eng = new Engine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory());

                Project proj = new Project(eng);
                eng.BuildProjectFile(_pathToProjectFile);
                    if (proj != null)
                        proj.Build();

                    }

                    catch (Exception ex)
                {
                    // Build failures are reported here, inside the OK branch, so the dialog is
                    // still disposed afterwards.
                    MessageBoxEx.Show(this, ex.Message, "Art Assets Import");
                }
                }
                // Disposed whether or not the user chose OK; an exception thrown before this point
                // goes to the outer catch instead.
                formImport.Dispose();

                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this, "An unexpected error was encountered during import. " + ex.Message, "Unable to Import Assets");
                }
            }


        #endregion

        #region Property Grid

        /// <summary>
        /// Rebuilds cboComponentProperties for the object in this order: the object itself, its
        /// components, its custom components, then, for an XTerrain, its terrain data. A null
        /// object returns before the grid or combo is touched, so both keep showing the previous
        /// object.
        /// </summary>
        public void SetPropertyGrid(TorqueObject SceneObject)
            {
                if (SceneObject == null)
                    return;

                // The grid is set directly here; selecting index 0 at the end points the combo at
                // this same object.
                propertyGrid.SelectedObject = SceneObject;

                this.cboComponentProperties.Items.Clear();
                ComboBoxItem item;
                string typeName;

                //first make the intrinsic property editor the default selection
                item = new ComboBoxItem();
                // Entries show the type name after the last '.'. For example,
                // "RenveBex.Torque.T3D.Sky" is shown as "Sky".
                item.Text = SceneObject.ToString().Substring(SceneObject.ToString().LastIndexOf(".") + 1);
                // Each combo item's Tag holds the object whose name the item shows.
                item.Tag = SceneObject;
                this.cboComponentProperties.Items.Add(item);

                // Components are read only when HasComponents is true; with n components, items 1
                // to n follow the object's own item in index order.
                if (SceneObject.HasComponents)
                {
                    for (int i = 0; i < SceneObject.Components.GetNumComponents(); i++)
                    {
                        item = new ComboBoxItem();
                        // Type names are shortened the same way as the object's, keeping only the
                        // text after the last dot, or the whole string when there is none.
                        typeName = SceneObject.Components.GetComponentByIndex(i).ToString();
                        item.Text = typeName.Substring(typeName.LastIndexOf(".") + 1);
                        item.Tag = SceneObject.Components.GetComponentByIndex(i);
                        this.cboComponentProperties.Items.Add(item);
                    }
                }

                // Custom components follow the regular ones, in list order.
                if (SceneObject.CustomComponents.Count > 0)
                {
                    for (int i = 0; i < SceneObject.CustomComponents.Count; i++)
                    {
                        item = new ComboBoxItem();
                        typeName = SceneObject.CustomComponents[i].ToString();
                        item.Text = typeName.Substring(typeName.LastIndexOf(".") + 1);
                        item.Tag = SceneObject.CustomComponents[i];
                        this.cboComponentProperties.Items.Add(item);
                    }
                }

                // For an XTerrain, an extra "Terrain Data" item carries its Data object and comes
                // last.
                if (SceneObject is XTerrain)
                {
                    item = new ComboBoxItem();
                    item.Text = "Terrain Data";
                    item.Tag = ((XTerrain)SceneObject).Data;
                    this.cboComponentProperties.Items.Add(item);
                }

                // Index 0 always exists by this point, since the object's own item was added
                // first.
                this.cboComponentProperties.SelectedIndex = 0;
            }

            /// <summary>
            /// Gathers the selected object and its components into one array: slot 0 holds the
            /// object and slots 1 to n its n components, so two components give a size of 3. A
            /// selection that is null or not a TorqueObject leaves the method without building the
            /// array.
            /// </summary>
            public void RefreshPropertyEditor()
            {
                TorqueObject SceneObject = _Game.CurrentlySelectedObject as TorqueObject;

                if (SceneObject != null)
                {
                    int size = SceneObject.Components.GetNumComponents() + 1;
                    object[] wrappedObjs = new object[size];

                    wrappedObjs[0] = SceneObject;
                    for (int i = 0; i < size - 1; i++)
                    {
                        wrappedObjs[i + 1] = SceneObject.Components.GetComponentByIndex(i);
                    }
                }
            }

            #endregion

    }
}

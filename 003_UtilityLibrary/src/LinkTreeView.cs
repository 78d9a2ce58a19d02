/*
 * Shows a tree of file links and organizing folders. Each node's ToolTipText holds the linked
 * path, and an empty ToolTipText marks a folder. Mouse, keyboard, drag-and-drop and label-edit
 * handlers change the tree, and after most of those changes the control raises LinkEdited so the
 * host can save. GetTreeData flattens the tree into NodeData records in pre-order, and SetTreeData
 * rebuilds nodes from such a list by finding each parent through its FullPath. The ShellAPI
 * helpers supply icon indexes, display names, renames and deletes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace UtilityLibrary
{
  public class LinkTreeView : System.Windows.Forms.TreeView
  {
    /// <summary>
    /// Image indexes for a closed and an open folder. The constructor reads them once from the
    /// shell, and new folder nodes use them.
    /// </summary>
    private int _folderCloseIndex;
    private int _folderOpenIndex;
    /// <summary>
    /// When true, renaming a link's label also renames the file on disk, keeping its directory and
    /// extension.
    /// </summary>
    public bool LabelSyncPath;
    private LinkTreeView.OpenLinkHandler _openLink;
    private LinkTreeView.DropFilesHandler _dropFiles;
    private LinkTreeView.LinkEditedHandler _linkEdited;

    /// <summary>
    /// Each event has explicit add and remove accessors marked Synchronized, which lock the
    /// instance while the handler list changes. Raisers check the backing field for null before
    /// invoking it.
    /// </summary>
    public event LinkTreeView.OpenLinkHandler OpenLink
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this._openLink = (LinkTreeView.OpenLinkHandler) System.Delegate.Combine((System.Delegate) this._openLink, (System.Delegate) value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this._openLink = (LinkTreeView.OpenLinkHandler) System.Delegate.Remove((System.Delegate) this._openLink, (System.Delegate) value);
      }
    }

    public event LinkTreeView.DropFilesHandler DropFiles
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this._dropFiles = (LinkTreeView.DropFilesHandler) System.Delegate.Combine((System.Delegate) this._dropFiles, (System.Delegate) value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this._dropFiles = (LinkTreeView.DropFilesHandler) System.Delegate.Remove((System.Delegate) this._dropFiles, (System.Delegate) value);
      }
    }

    public event LinkTreeView.LinkEditedHandler LinkEdited
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this._linkEdited = (LinkTreeView.LinkEditedHandler) System.Delegate.Combine((System.Delegate) this._linkEdited, (System.Delegate) value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this._linkEdited = (LinkTreeView.LinkEditedHandler) System.Delegate.Remove((System.Delegate) this._linkEdited, (System.Delegate) value);
      }
    }

    /// <summary>
    /// Both indexes come from asking the shell for one directory's icon, once closed and once open.
    /// OwnerDrawText hands label painting to LinkTreeView_DrawNode while the control still draws
    /// icons and lines.
    /// </summary>
    public LinkTreeView()
    {
      this._folderCloseIndex = ShellAPI.GetDirectoryImageIndex("C:\\Program Files", false);
      this._folderOpenIndex = ShellAPI.GetDirectoryImageIndex("C:\\Program Files", true);
      this.AllowDrop = true;
      this.HideSelection = true;
      this.DrawMode = TreeViewDrawMode.OwnerDrawText;
      this.HandleCreated += new System.EventHandler(this.LinkTreeView_HandleCreated);
      this.DragEnter += new DragEventHandler(this.LinkTreeView_DragEnter);
      this.DragDrop += new DragEventHandler(this.LinkTreeView_DragDrop);
      this.DragOver += new DragEventHandler(this.LinkTreeView_DragOver);
      this.DrawNode += new DrawTreeNodeEventHandler(this.LinkTreeView_DrawNode);
      this.ItemDrag += new ItemDragEventHandler(this.LinkTreeView_ItemDrag);
      this.DoubleClick += new System.EventHandler(this.LinkTreeView_DoubleClick);
      this.KeyDown += new KeyEventHandler(this.LinkTreeView_KeyDown);
      this.AfterLabelEdit += new NodeLabelEditEventHandler(this.LinkTreeView_AfterLabelEdit);
      this.MouseDown += new MouseEventHandler(this.LinkTreeView_MouseDown);
      this.Enter += new System.EventHandler(this.LinkTreeView_Enter);
    }

    /// <summary>
    /// Turns off the input method each time the control gets focus.
    /// </summary>
    private void LinkTreeView_Enter(object sender, System.EventArgs e)
    {
      this.ImeMode = ImeMode.Disable;
    }

    /// <summary>
    /// A right-click selects the node under the cursor, or clears the selection over empty space.
    /// Code that runs from a context menu then acts on the clicked node.
    /// </summary>
    private void LinkTreeView_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
        return;
      TreeNode nodeAt = this.GetNodeAt(e.X, e.Y);
      this.SelectedNode = nodeAt;
    }

    private bool ChangeLinkPath(string oldFilename, string newFilename)
    {
      return false;
    }

    /// <summary>
    /// LabelEdit is switched back off first, because only F2 in LinkTreeView_KeyDown turns it on. A
    /// null label, a blank label or one equal to the current text cancels the edit. Link nodes and
    /// folder nodes are then checked by different rules.
    /// </summary>
    private void LinkTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      this.LabelEdit = false;
      if (e.Label == null)
      {
        e.CancelEdit = true;
      }
      else
      {
        if (e.Label.Trim() == "")
        {
          e.CancelEdit = true;
        }
        else
        {
          // The comparison is made against the trimmed label, but both e.Node.Text assignments
          // below store e.Label without trimming.
          if (e.Label.Trim() != e.Node.Text)
          {
            // A non-empty ToolTipText means a link node, so its path may need renaming. Folder
            // nodes skip to the duplicate-name check below.
            if (!(e.Node.ToolTipText == ""))
            {
              if (this.LabelSyncPath)
              {
                // The linked file is missing, so the user gets a yes/no prompt. Yes cancels the
                // label change, removes the node and raises LinkEdited. Either answer returns
                // without renaming.
                if (!File.Exists(e.Node.ToolTipText))
                {
                  if (MessageBox.Show("このファイルは存在しません" + Environment.NewLine + "削除してもよろしいですか？", "存在しないファイル", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                  {
                    e.CancelEdit = true;
                    e.Node.Remove();
                    if (this._linkEdited != null)
                      this._linkEdited(this);
                  }
                  return;
                }
                // The new name keeps the old directory and extension and uses the trimmed label.
                // For example, C:\a\old.txt relabeled as "new " becomes C:\a\new.txt.
                string targetFilename = Path.Combine(Path.GetDirectoryName(e.Node.ToolTipText), e.Label.Trim() + Path.GetExtension(e.Node.ToolTipText));
                if (File.Exists(targetFilename))
                {
                  MessageBox.Show("同じ名前のファイルが存在します", "同じ名前のファイル", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                  e.CancelEdit = true;
                  return;
                }
                // The tooltip path is updated only if the shell rename succeeds. On failure the
                // edit is cancelled so the label and the file stay in step.
                if (ShellAPI.RenameFile(this.Handle, e.Node.ToolTipText, targetFilename))
                {
                  e.Node.ToolTipText = targetFilename;
                }
                else
                {
                  e.CancelEdit = true;
                  return;
                }
              }
              e.Node.Text = e.Label;
              if (this._linkEdited == null)
                return;
              this._linkEdited(this);
              return;
            }
            // Folder names are unique across the whole tree, compared case-insensitively, not just
            // among siblings. A name already used by any folder node is refused.
            if (this.ExistsFolderName(e.Label, null))
            {
              MessageBox.Show("同じ名前の整理用フォルダが存在します。" + Environment.NewLine + "違う名前にしてください", "同じ名前のフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              e.CancelEdit = true;
            }
            else
            {
              e.Node.Text = e.Label;
              if (this._linkEdited == null)
                return;
              this._linkEdited(this);
              return;
            }
          }
          else
            e.CancelEdit = true;
        }
      }
    }

    /// <summary>
    /// Enter opens the selected link through OpenLink. Folder nodes have no path, so Enter does
    /// nothing on them. F2 turns on LabelEdit just long enough for one edit;
    /// LinkTreeView_AfterLabelEdit turns it off again.
    /// </summary>
    private void LinkTreeView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        if (this.SelectedNode == null || this._openLink == null || !(this.SelectedNode.ToolTipText != ""))
          return;
        this._openLink(this, this.SelectedNode.ToolTipText);
      }
      else
      {
        if (e.KeyCode != Keys.F2 || this.SelectedNode == null)
          return;
        this.LabelEdit = true;
        this.SelectedNode.BeginEdit();
      }
    }

    /// <summary>
    /// Same rule as Enter: only a selected link node with a path raises OpenLink.
    /// </summary>
    private void LinkTreeView_DoubleClick(object sender, System.EventArgs e)
    {
      if (this.SelectedNode == null || this._openLink == null || !(this.SelectedNode.ToolTipText != ""))
        return;
      this._openLink(this, this.SelectedNode.ToolTipText);
    }

    /// <summary>
    /// While something is dragged over the control, the node under the cursor is selected to show
    /// the drop target. Over empty space the selection is cleared.
    /// </summary>
    private void LinkTreeView_DragOver(object sender, DragEventArgs e)
    {
      Point pt = this.PointToClient(new Point(e.X, e.Y));
      TreeNode nodeAt = this.GetNodeAt(pt);
      if (nodeAt != null)
        this.SelectedNode = nodeAt;
      else
        this.SelectedNode = null;
    }

    /// <summary>
    /// Only left-button drags start a move. If the drag ends with Move in the effect, the dragged
    /// item is removed from the root collection and LinkEdited is raised.
    /// </summary>
    private void LinkTreeView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (Control.MouseButtons != MouseButtons.Left)
        return;
      DragDropEffects dragDropEffects = this.DoDragDrop(e.Item, DragDropEffects.Move);
      if ((dragDropEffects & DragDropEffects.Move) != DragDropEffects.Move)
        return;
      this.Nodes.Remove((TreeNode) e.Item);
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Folder nodes, which have an empty path, are drawn in bold. Selected nodes are drawn in
    /// white, and .exe links in red; the extension check ignores case. Everything else is drawn in
    /// black. The bounds are widened by 1 pixel on each side and narrowed by 2 vertically before
    /// the text is drawn.
    /// </summary>
    private void LinkTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
    {
      Font font = this.Font;
      if (e.Node.ToolTipText == "")
        font = new Font(font, FontStyle.Bold);
      SolidBrush solidBrush = new SolidBrush(Color.Black);
      if ((e.State & TreeNodeStates.Selected) != 0)
        solidBrush.Color = Color.White;
      else if (Path.GetExtension(e.Node.ToolTipText).ToLower() == ".exe")
        solidBrush.Color = Color.Red;
      e.Graphics.DrawString(e.Node.Text, font, (Brush) solidBrush, (RectangleF) Rectangle.Inflate(e.Bounds, 1, -2));
    }

    /// <summary>
    /// The system image list can be attached only once a native handle exists, so this runs on
    /// HandleCreated instead of in the constructor.
    /// </summary>
    private void LinkTreeView_HandleCreated(object sender, System.EventArgs e)
    {
      ShellAPI.SetSystemImageListTV(this.Handle);
    }

    /// <summary>
    /// With ExistsCheck set, a path already linked anywhere in the tree (compared
    /// case-insensitively) is ignored. An empty DisplayName falls back to the file name, so
    /// C:\x\run.exe shows as run.exe. The icon index comes from ShellAPI, and the parent folder is
    /// expanded so the new link is visible.
    /// </summary>
    public void AddLink(string FileName, string DisplayName, TreeNode ParentNode, bool ExistsCheck)
    {
      if (ExistsCheck && this.ExistsFileName(FileName, null))
        return;
      
      int imageIndex = ShellAPI.GetImageIndex(FileName);
      if (DisplayName == "")
        DisplayName = Path.GetFileName(FileName);
      TreeNode treeNode = new TreeNode(DisplayName, imageIndex, imageIndex);
      treeNode.ToolTipText = FileName;
      if (ParentNode == null)
        this.Nodes.Add(treeNode);
      else
      {
        ParentNode.Nodes.Add(treeNode);
        ParentNode.Expand();
      }
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }
    
    /// <summary>
    /// Same as the other overload, except the caller supplies the image index instead of asking the
    /// shell.
    /// </summary>
    public void AddLink(string FileName, string DisplayName, TreeNode ParentNode, int imageIndex, bool ExistsCheck)
    {
      if (ExistsCheck && this.ExistsFileName(FileName, null))
        return;

      if (DisplayName == "")
        DisplayName = Path.GetFileName(FileName);
      TreeNode treeNode = new TreeNode(DisplayName, imageIndex, imageIndex);
      treeNode.ToolTipText = FileName;
      if (ParentNode == null)
        this.Nodes.Add(treeNode);
      else
      {
        ParentNode.Nodes.Add(treeNode);
        ParentNode.Expand();
      }
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Picks the first free folder name by adding a counter to the base name. If the base name and
    /// base+"1" are taken, num reaches 2 and base+"2" is used. Because ExistsFolderName searches
    /// the whole tree, the name is unique tree-wide. The node goes under ParentNode, or at the root
    /// when ParentNode is null.
    /// </summary>
    public void AddFolder(TreeNode ParentNode)
    {
      string text = "新規フォルダ";
      int num = 0;
      while (this.ExistsFolderName(text, null))
      {
        ++num;
        text = "新規フォルダ" + num.ToString();
      }
      TreeNode treeNode = new TreeNode(text, this._folderCloseIndex, this._folderCloseIndex);
      if (ParentNode == null)
        this.Nodes.Add(treeNode);
      else
        ParentNode.Nodes.Add(treeNode);
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }
    /// <summary>
    /// Names the folder the same way as AddFolder, but places it by the mouse position: it becomes
    /// a sibling of the node under the cursor, in that node's parent or at the root. Unlike
    /// AddFolder, its selected image is the open-folder icon.
    /// </summary>
    public void AddFolderAt()
    {
      string text = "新規フォルダ";
      int num = 0;
      while (this.ExistsFolderName(text, null))
      {
        ++num;
        text = "新規フォルダ" + num.ToString();
      }
      TreeNode treeNode1 = new TreeNode(text, this._folderCloseIndex, this._folderOpenIndex);
      Point client = this.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
      TreeNode nodeAt = this.GetNodeAt(client);
      if (nodeAt != null)
      {
        if (nodeAt.Parent != null)
          nodeAt.Parent.Nodes.Add(treeNode1);
        else
          this.Nodes.Add(treeNode1);
      }
      else
        this.Nodes.Add(treeNode1);
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Same placement as the other AddFolderAt, using a caller-supplied image index for both
    /// states.
    /// </summary>
    public void AddFolderAt(int folderImgIndex)
    {
      string text = "新規フォルダ";
      int num = 0;
      while (this.ExistsFolderName(text, null))
      {
        ++num;
        text = "新規フォルダ" + num.ToString();
      }
      TreeNode treeNode1 = new TreeNode(text, folderImgIndex, folderImgIndex); 
      Point client = this.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
      TreeNode nodeAt = this.GetNodeAt(client);
      if (nodeAt != null)
      {
        if (nodeAt.Parent != null)
          nodeAt.Parent.Nodes.Add(treeNode1);
        else
          this.Nodes.Add(treeNode1);
      }
      else
        this.Nodes.Add(treeNode1);
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// A node with children needs a yes/no confirmation first. With DeleteFiles set, every path
    /// under the node is passed to ShellAPI.DeleteFiles. If that call returns false, the tree is
    /// left unchanged.
    /// </summary>
    public void DeleteSelectNode(bool DeleteFiles)
    {
      if (this.SelectedNode == null)
        return;
      if (this.SelectedNode.Nodes.Count != 0 && MessageBox.Show("フォルダにはいくつかの項目が含まれます。" + Environment.NewLine + "削除してもよろしいですか?", "フォルダの削除", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
        return;
      if (DeleteFiles)
      {
        List<string> includeLink = this.GetIncludeLink(this.SelectedNode);
        if (includeLink.Count != 0)
        {
          string[] strArray = new string[includeLink.Count];
          includeLink.CopyTo(strArray);
          if (!ShellAPI.DeleteFiles(this.Handle, strArray))
            return;
        }
      }
      this.SelectedNode.Remove();
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Collects linked paths depth-first. With a node, its own path comes first, then those of its
    /// descendants. With null, it walks every root node. Folder nodes add nothing themselves; a
    /// child with children recurses, so that child's own path is also included.
    /// </summary>
    public List<string> GetIncludeLink(TreeNode TargetNode)
    {
      List<string> stringList = new List<string>();
      if (TargetNode != null)
      {
        if (TargetNode.ToolTipText != "")
          stringList.Add(TargetNode.ToolTipText);
        for (int index = 0; index < TargetNode.Nodes.Count; ++index)
        {
          if (TargetNode.Nodes[index].Nodes.Count != 0)
          {
            foreach (string str in this.GetIncludeLink(TargetNode.Nodes[index]))
              stringList.Add(str);
          }
          else if (TargetNode.Nodes[index].ToolTipText != "")
            stringList.Add(TargetNode.Nodes[index].ToolTipText);
        }
        return stringList;
      }
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        if (this.Nodes[index].Nodes.Count != 0)
        {
          foreach (string str in this.GetIncludeLink(this.Nodes[index]))
            stringList.Add(str);
        }
        else if (this.Nodes[index].ToolTipText != "")
          stringList.Add(this.Nodes[index].ToolTipText);
      }
      return stringList;
    }

    /// <summary>
    /// Walks up ChildNode's ancestors and returns true if ParentNode is any of them, not only the
    /// direct parent. A null on either side gives false.
    /// </summary>
    private bool IsChildNode(TreeNode ParentNode, TreeNode ChildNode)
    {
      if (ChildNode == null | ParentNode == null)
        return false;
      return object.ReferenceEquals(ChildNode.Parent, ParentNode) || ChildNode.Parent != null && this.IsChildNode(ParentNode, ChildNode.Parent);
    }

    /// <summary>
    /// A node dragged within this tree is moved by inserting a clone at the target and then
    /// removing the original. A node dropped on a folder becomes its last child. A node dropped on
    /// a link is placed next to that link, in the link's parent or at the root. A drop on empty
    /// space appends it at the root.
    /// </summary>
    private void LinkTreeView_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
      {
        Point pt = this.PointToClient(new Point(e.X, e.Y));
        TreeNode nodeAt = this.GetNodeAt(pt);
        TreeNode data = (TreeNode) e.Data.GetData("System.Windows.Forms.TreeNode");
        // Since | binds tighter than ||, this rejects a node from another tree, a drop onto the
        // node itself, and a drop into one of its own descendants.
        if (!object.ReferenceEquals(data.TreeView, this) | object.ReferenceEquals(nodeAt, data) || this.IsChildNode(data, nodeAt))
        {
          e.Effect = DragDropEffects.None;
          return;
        }
        if (nodeAt != null)
        {
          if (nodeAt.ToolTipText == "")
          {
            nodeAt.Nodes.Add((TreeNode) data.Clone());
            nodeAt.Expand();
            data.Remove();
          }
          else if (nodeAt.Parent != null)
          {
            int index = nodeAt.Index;
            // The clone is inserted before the original is removed, so the target index has to
            // allow for the shift. With siblings A,B,C and A dropped on C, the clone goes in at 3,
            // removing A leaves B,C,A', and Nodes[2] is A'. Dropping C on A inserts at 0, giving
            // C',A,B, and selects Nodes[0].
            if (index > data.Index)
            {
              nodeAt.Parent.Nodes.Insert(index + 1, (TreeNode) data.Clone());
              data.Remove();
              this.SelectedNode = nodeAt.Parent.Nodes[index];
            }
            else
            {
              nodeAt.Parent.Nodes.Insert(index, (TreeNode) data.Clone());
              data.Remove();
              this.SelectedNode = nodeAt.Parent.Nodes[index];
            }
            nodeAt.Parent.Expand();
          }
          else
          {
            int index = nodeAt.Index;
            if (index > data.Index)
            {
              this.Nodes.Insert(index + 1, (TreeNode) data.Clone());
              data.Remove();
              this.SelectedNode = this.Nodes[index];
            }
            else
            {
              this.Nodes.Insert(index, (TreeNode) data.Clone());
              data.Remove();
              this.SelectedNode = this.Nodes[index];
            }
          }
        }
        else
        {
          // A drop on empty space appends the clone at the end of the root nodes and selects it.
          this.Nodes.Insert(this.Nodes.Count, (TreeNode) data.Clone());
          data.Remove();
          this.SelectedNode = this.Nodes[this.Nodes.Count - 1];
        }
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        Point point = new Point(e.X, e.Y);
        Point pt = this.PointToClient(point);
        TreeNode nodeAt = this.GetNodeAt(pt.X, pt.Y);
        bool AcceptDrop = true;
        // A DropFiles handler sees the target node and the paths first, and can set AcceptDrop to
        // false to stop the links from being added.
        string[] data = (string[]) e.Data.GetData(DataFormats.FileDrop);
        if (this._dropFiles != null)
        {
          this._dropFiles(this, nodeAt, data, ref AcceptDrop);
          if (!AcceptDrop)
            return;
        }
        // Files dropped on a link node go into that link's parent folder, or to the root when the
        // link is at the top level.
        if (nodeAt != null && nodeAt.ToolTipText != "")
        {
          if (nodeAt.Parent != null)
            nodeAt = nodeAt.Parent;
          else
            nodeAt = null;
        }
        // Each dropped path is added without the duplicate check. AddLink raises LinkEdited for
        // every file, and it is raised once more below.
        foreach (string str in (string[]) e.Data.GetData(DataFormats.FileDrop))
        {
          string DisplayName = ShellAPI.GetDisplayName(str, "");
          this.AddLink(str, DisplayName, nodeAt, false);
        }
      }
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Tree nodes being dragged get the Move effect, shell file drops get All, and anything else is
    /// refused.
    /// </summary>
    private void LinkTreeView_DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
      {
        e.Effect = DragDropEffects.Move;
      }
      else
      {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
          e.Effect = DragDropEffects.All;
          return;
        }
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Depth-first search for a node whose path matches fileName, ignoring case. A null targetNode
    /// searches from the root nodes.
    /// </summary>
    private bool ExistsFileName(string fileName, TreeNode targetNode)
    {
      if (targetNode != null)
      {
        for (int index = 0; index < targetNode.Nodes.Count; ++index)
        {
          if (string.Compare(targetNode.Nodes[index].ToolTipText, fileName, true) == 0)
            return true;
          if (targetNode.Nodes[index].Nodes.Count != 0 && this.ExistsFileName(fileName, targetNode.Nodes[index]))
            return true;
        }
        return false;
      }
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        if (string.Compare(this.Nodes[index].ToolTipText, fileName, true) == 0)
          return true;
        if (this.Nodes[index].Nodes.Count != 0 && this.ExistsFileName(fileName, this.Nodes[index]))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Like ExistsFileName, but matches on label text, ignores case, and counts only folder nodes,
    /// which have an empty ToolTipText.
    /// </summary>
    private bool ExistsFolderName(string folderName, TreeNode targetNode)
    {
      if (targetNode != null)
      {
        for (int index = 0; index < targetNode.Nodes.Count; ++index)
        {
          if (string.Compare(targetNode.Nodes[index].Text, folderName, true) == 0 && (targetNode.Nodes[index].ToolTipText == ""))
            return true;
          if (targetNode.Nodes[index].Nodes.Count != 0 && this.ExistsFolderName(folderName, targetNode.Nodes[index]))
            return true;
        }
        return false;
      }
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        if (string.Compare(this.Nodes[index].Text, folderName, true) == 0 && (this.Nodes[index].ToolTipText == ""))
          return true;
        if (this.Nodes[index].Nodes.Count != 0 && this.ExistsFolderName(folderName, this.Nodes[index]))
          return true;
      }
      return false;
    }

    /// <summary>
    /// One flattened node: ToolTipText is the linked path (empty for a folder), Text is the label,
    /// and ParentFullPath is the parent's FullPath (empty for a root node).
    /// </summary>
    public struct NodeData
    {
      public string ToolTipText;
      public string Text;
      public string ParentFullPath;
    }

    /// <summary>
    /// Recursive helper that adds each child of tn, then that child's descendants, in pre-order, so
    /// every parent comes before its children.
    /// </summary>
    private List<LinkTreeView.NodeData> GetTreeData(TreeNode tn)
    {
      List<LinkTreeView.NodeData> nodeDataList = new List<LinkTreeView.NodeData>();
      for (int index = 0; index < tn.Nodes.Count; ++index)
      {
        LinkTreeView.NodeData nodeData = new LinkTreeView.NodeData();
        nodeData.ToolTipText = tn.Nodes[index].ToolTipText;
        nodeData.Text = tn.Nodes[index].Text;
        nodeData.ParentFullPath = tn.FullPath;
        nodeDataList.Add(nodeData);
        if (tn.Nodes[index].Nodes.Count != 0)
        {
          List<LinkTreeView.NodeData> treeData = this.GetTreeData(tn.Nodes[index]);
          foreach (LinkTreeView.NodeData childData in treeData)
            nodeDataList.Add(childData);
        }
      }
      return nodeDataList;
    }

    /// <summary>
    /// Builds the pre-order list that SetTreeData reads back. Root nodes get an empty
    /// ParentFullPath.
    /// </summary>
    public List<LinkTreeView.NodeData> GetTreeData()
    {
      List<LinkTreeView.NodeData> nodeDataList = new List<LinkTreeView.NodeData>();
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        LinkTreeView.NodeData nodeData = new LinkTreeView.NodeData();
        nodeData.ToolTipText = this.Nodes[index].ToolTipText;
        nodeData.Text = this.Nodes[index].Text;
        nodeData.ParentFullPath = "";
        nodeDataList.Add(nodeData);
        if (this.Nodes[index].Nodes.Count != 0)
        {
          List<LinkTreeView.NodeData> treeData = this.GetTreeData(this.Nodes[index]);
          foreach (LinkTreeView.NodeData childData in treeData)
            nodeDataList.Add(childData);
        }
      }
      return nodeDataList;
    }

    /// <summary>
    /// Rebuilds the menu's dropdown so it mirrors the tree. Each item copies the node's text and
    /// path. This method attaches no click handlers.
    /// </summary>
    public void SetMenuFromTree(ToolStripMenuItem targetMenu)
    {
      targetMenu.DropDownItems.Clear();
      if (this.Nodes.Count == 0)
        return;
      foreach (TreeNode node in this.Nodes)
        this.SetMenuFromNode(targetMenu, node);
    }

    /// <summary>
    /// Adds one item for targetNode, then recurses so that child nodes become submenu items of that
    /// item.
    /// </summary>
    private void SetMenuFromNode(ToolStripMenuItem targetMenu, TreeNode targetNode)
    {
      ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
      toolStripMenuItem.Text = targetNode.Text;
      toolStripMenuItem.ToolTipText = targetNode.ToolTipText;
      targetMenu.DropDownItems.Add((ToolStripItem) toolStripMenuItem);
      if (targetNode.Nodes.Count == 0)
        return;
      foreach (TreeNode node in targetNode.Nodes)
        this.SetMenuFromNode(toolStripMenuItem, node);
    }

    /// <summary>
    /// Depth-first search for the first node whose FullPath matches, ignoring case. A null
    /// targetNode starts from the root nodes.
    /// </summary>
    private TreeNode GetNodeFromFullPath(string fullPath, TreeNode targetNode)
    {
      if (targetNode != null)
      {
        for (int index = 0; index < targetNode.Nodes.Count; ++index)
        {
          if (string.Compare(targetNode.Nodes[index].FullPath, fullPath, true) == 0)
            return targetNode.Nodes[index];
          if (targetNode.Nodes[index].Nodes.Count != 0)
          {
            TreeNode fromFullPath = this.GetNodeFromFullPath(fullPath, targetNode.Nodes[index]);
            if (fromFullPath != null)
              return fromFullPath;
          }
        }
        return null;
      }
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        if (string.Compare(this.Nodes[index].FullPath, fullPath, true) == 0)
          return this.Nodes[index];
        if (this.Nodes[index].Nodes.Count != 0)
        {
          TreeNode fromFullPath = this.GetNodeFromFullPath(fullPath, this.Nodes[index]);
          if (fromFullPath != null)
            return fromFullPath;
        }
      }
      return null;
    }

    /// <summary>
    /// Appends nodes from a pre-order list; existing nodes are not cleared. Each parent must
    /// already exist when its child is read. If a ParentFullPath is not found, the node goes to the
    /// root. Links whose path is neither an existing file nor a directory are skipped. Drawing is
    /// suspended until EndUpdate, and LinkEdited is then raised once.
    /// </summary>
    public void SetTreeData(List<LinkTreeView.NodeData> Datas)
    {
      this.BeginUpdate();
      foreach (LinkTreeView.NodeData nodeData in Datas)
      {
        TreeNode fromFullPath = null;
        if (nodeData.ParentFullPath != "")
          fromFullPath = this.GetNodeFromFullPath(nodeData.ParentFullPath, null);
        if (nodeData.ToolTipText != "")
        {
          if (File.Exists(nodeData.ToolTipText) || Directory.Exists(nodeData.ToolTipText))
          {
            int imageIndex = ShellAPI.GetImageIndex(nodeData.ToolTipText);
            TreeNode treeNode = new TreeNode(nodeData.Text, imageIndex, imageIndex);
            treeNode.ToolTipText = nodeData.ToolTipText;
            if (fromFullPath != null)
              fromFullPath.Nodes.Add(treeNode);
            else
              this.Nodes.Add(treeNode);
          }
        }
        else
        {
          TreeNode treeNode = new TreeNode(nodeData.Text, this._folderCloseIndex, this._folderCloseIndex);
          if (fromFullPath != null)
            fromFullPath.Nodes.Add(treeNode);
          else
            this.Nodes.Add(treeNode);
        }
      }
      this.EndUpdate();
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Same rebuild as the other SetTreeData, but every link uses playImgIndex and every folder
    /// uses folderImgIndex instead of icons from the shell.
    /// </summary>
    public void SetTreeData(List<LinkTreeView.NodeData> Datas, int playImgIndex, int folderImgIndex)
    {
      this.BeginUpdate();
      foreach (LinkTreeView.NodeData nodeData in Datas)
      {
        TreeNode fromFullPath = null;
        if (nodeData.ParentFullPath != "")
          fromFullPath = this.GetNodeFromFullPath(nodeData.ParentFullPath, null);
        if (nodeData.ToolTipText != "")
        {
          if (File.Exists(nodeData.ToolTipText) || Directory.Exists(nodeData.ToolTipText))
          {
            TreeNode treeNode = new TreeNode(nodeData.Text, playImgIndex, playImgIndex);
            treeNode.ToolTipText = nodeData.ToolTipText;
            if (fromFullPath != null)
              fromFullPath.Nodes.Add(treeNode);
            else
              this.Nodes.Add(treeNode);
          }
        }
        else
        {
          TreeNode treeNode = new TreeNode(nodeData.Text, folderImgIndex, folderImgIndex);
          if (fromFullPath != null)
            fromFullPath.Nodes.Add(treeNode);
          else
            this.Nodes.Add(treeNode);
        }
      }
      this.EndUpdate();
      if (this._linkEdited == null)
        return;
      this._linkEdited(this);
    }

    /// <summary>
    /// Depth-first search for the first node whose path matches filename, ignoring case. A null
    /// targetNode starts from the root nodes.
    /// </summary>
    private TreeNode GetNodeFromName(string filename, TreeNode targetNode)
    {
      if (targetNode != null)
      {
        for (int index = 0; index < targetNode.Nodes.Count; ++index)
        {
          if (string.Compare(targetNode.Nodes[index].ToolTipText, filename, true) == 0)
            return targetNode.Nodes[index];
          if (targetNode.Nodes[index].Nodes.Count != 0)
          {
            TreeNode fromName = this.GetNodeFromName(filename, targetNode.Nodes[index]);
            if (fromName != null)
              return fromName;
          }
        }
        return null;
      }
      for (int index = 0; index < this.Nodes.Count; ++index)
      {
        if (string.Compare(this.Nodes[index].ToolTipText, filename, true) == 0)
          return this.Nodes[index];
        if (this.Nodes[index].Nodes.Count != 0)
        {
          TreeNode fromName = this.GetNodeFromName(filename, this.Nodes[index]);
          if (fromName != null)
            return fromName;
        }
      }
      return null;
    }

    /// <summary>
    /// Points the first node linked to oldFilename at a new path and label. Nothing happens when no
    /// node matches, and this method raises no LinkEdited.
    /// </summary>
    public void ChangeLinkByName(string oldFilename, string newFilename, string newText)
    {
      TreeNode fromName = this.GetNodeFromName(oldFilename, null);
      if (fromName == null)
        return;
      fromName.ToolTipText = newFilename;
      fromName.Text = newText;
    }

    /// <summary>
    /// Removes the first node linked to filename, if there is one, without raising LinkEdited.
    /// </summary>
    public void DeleteLinkByName(string filename)
    {
      TreeNode fromName = this.GetNodeFromName(filename, null);
      if (fromName == null)
        return;
      fromName.Remove();
    }

    /// <summary>
    /// Receives the selected link's path when the user double-clicks it or presses Enter.
    /// </summary>
    public delegate void OpenLinkHandler(object sender, string FileName);

    /// <summary>
    /// Setting AcceptDrop to false stops the default handling, so no links are added for the
    /// dropped files.
    /// </summary>
    public delegate void DropFilesHandler(object sender, TreeNode TargetNode, string[] FileNames, ref bool AcceptDrop);

    /// <summary>
    /// Raised after the tree's structure or labels change, so the host can save with GetTreeData.
    /// </summary>
    public delegate void LinkEditedHandler(object sender);
  }
}

/*
 * A modal dialog lets the user edit a detached copy of the library's groups and writes the
 * differences back to LibraryViewModel only when OK is pressed. The overload ShowDialog(Window)
 * takes that copy and binds it to the tree. Create, rename and delete change only the copy.
 * ApplyEdit then reconciles the copy with the live groups by GroupID in three passes: it removes
 * missing groups, renames changed ones and adds new ones.
 */
using SoundBrowser.Models;
using SoundBrowser.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoundBrowser
{
    public partial class GroupEditWindow : Window
    {
        /// <summary>
        /// Set when a group is renamed, when a group is deleted, or when a group is created with a
        /// fresh ID; ApplyEdit does nothing while it is false.
        /// </summary>
        private bool _isEdited;

        private LibraryGroupModelCollection _groups = new LibraryGroupModelCollection();

        public GroupEditWindow()
        {
            InitializeComponent();
        }

        public bool? ShowDialog(Window ownerWindow)
        {
            // The live groups are deselected and made active before they are cloned.
            foreach (var group in LibraryViewModel.Groups)
            {
                group.IsSelected = false;
                group.IsActive = true;
            }

            // The tree is bound to the copy, so edits do not reach LibraryViewModel until
            // ApplyEdit runs.
            _groups = LibraryViewModel.Groups.CloneGroups();

            groupEditTreeView.ItemsSource = _groups;

            Owner = ownerWindow;
            Icon = ownerWindow.Icon;
            return base.ShowDialog();
        }

        private void ApplyEdit()
        {
            if (!_isEdited)
                return;

            // Walks backwards so that a removal at index i leaves the lower indexes still to be
            // visited in place.
            for (int i = LibraryViewModel.Groups.Count - 1; i >= 0; i--)
            {
                if (!_groups.Where(x => x.GroupID == LibraryViewModel.Groups[i].GroupID).Any())
                {
                    // Removal goes by name, although the match was made by GroupID.
                    LibraryViewModel.RemoveGroup(LibraryViewModel.Groups[i].GroupName);
                }
            }

            foreach (var newGroup in _groups)
            {
                // A group counts as renamed when its GroupID is live but its name differs; the old
                // name identifies it in ChangeGroupName.
                var nameChangedGroups = LibraryViewModel.Groups.Where(x => (x.GroupID == newGroup.GroupID) && (x.GroupName != newGroup.GroupName));
                if (nameChangedGroups.Any())
                {
                    LibraryViewModel.ChangeGroupName(nameChangedGroups.First().GroupName, newGroup.GroupName);
                }
            }

            // AddGroup receives only the name, so the GroupID chosen in CreateGroup is not passed
            // on.
            foreach (var newGroup in _groups)
            {
                if (!LibraryViewModel.Groups.Where(x => x.GroupID == newGroup.GroupID).Any())
                {
                    LibraryViewModel.AddGroup(newGroup.GroupName);
                }
            }
        }

        private void CreateGroup()
        {
            var window = new InputWindow();
            window.SetWindow(this,
                        "Create Group",
                        "Input New Group Name.",
                        "new group",
                        false);
            
            // Nothing is created if the trimmed name is empty or the copy already holds a group
            // with that name.
            if (window.ShowDialog() == true && window.inputTextBox.Text.Trim() != string.Empty && !_groups.Where(x => x.GroupName == window.inputTextBox.Text.Trim()).Any())
            {
                var newgroup = new LibraryGroupModel();
                newgroup.GroupName = window.inputTextBox.Text.Trim();
                // If the name belongs to a live group that was deleted from the copy in this
                // session, its old ID is reused, so ApplyEdit sees the group as never removed;
                // this path does not set _isEdited.
                var hits = LibraryViewModel.Groups.Where(x => x.GroupName == window.inputTextBox.Text.Trim() && !_groups.Where(y => y.GroupID == x.GroupID).Any());
                if (hits.Any())
                {
                    newgroup.GroupID = hits.First().GroupID;
                }
                else
                {
                    // Only live IDs are checked, starting at 1000; for example, if live IDs are
                    // 1000 and 1001, the new group gets 1002.
                    var id = 1000;
                    while (LibraryViewModel.Groups.Where(x => x.GroupID == id).Any())
                    {
                        id++;
                    }
                    newgroup.GroupID = id;
                    _isEdited = true;
                }
                _groups.Add(newgroup);
            }
        }

        private void RenameGroup()
        {
            if (groupEditTreeView.SelectedGroup != null)
            {
                var window = new InputWindow();
                window.SetWindow(this,
                            "Rename Group",
                            "Input New Group Name.",
                            groupEditTreeView.SelectedGroup.GroupName,
                            false);

                if (window.ShowDialog() == true)
                {
                    // An empty name or an unchanged name leaves the group as it is.
                    if (window.inputTextBox.Text.Trim() != string.Empty &&
                        groupEditTreeView.SelectedGroup.GroupName != window.inputTextBox.Text.Trim())
                    {
                        groupEditTreeView.SelectedGroup.GroupName = window.inputTextBox.Text.Trim();
                        _isEdited = true;
                    }
                }
            }
        }

        private void DeleteGroup()
        {
            if (groupEditTreeView.SelectedGroup != null)
            {
                // The index is kept so the selection moves to a neighbour; for example, deleting
                // the last of three groups (index 2) selects the new last group at index 1.
                var item = _groups.IndexOf(groupEditTreeView.SelectedGroup);
                _groups.Remove(groupEditTreeView.SelectedGroup);
                if (_groups.Count != 0)
                {
                    if (item >= _groups.Count) item--;
                    var treeItem = groupEditTreeView.ItemContainerGenerator.ContainerFromItem(_groups[item]);
                    // The container can be null when the tree has not generated one for that item.
                    if (treeItem != null)
                        (treeItem as TreeViewItem).IsSelected = true;
                }
                _isEdited = true;
            }
        }

        #region Events

        /// <summary>
        /// Escape closes without applying changes, like Cancel.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) Close();
            if (e.Key == Key.F2) RenameGroup();
            if (e.Key == Key.Delete) DeleteGroup();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Changes are written back only here; every other way of closing drops the copy.
            ApplyEdit();
            Close();
        }

        private void createButton_Click(object sender, RoutedEventArgs e)
        {
            CreateGroup();
        }

        private void renameButton_Click(object sender, RoutedEventArgs e)
        {
            RenameGroup();
        }

        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            DeleteGroup();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}

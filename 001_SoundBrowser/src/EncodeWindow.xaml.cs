/*
 * Runs a batch audio conversion dialog. The caller hands over a file list through ShowDialog, the
 * user picks format, bitrate and output folder, and the bounce button converts the files one at a
 * time through BassEngine. Settings live in the static Config class, so they outlive each window
 * and are written back into the controls by Window_Loaded. Encode starts one file, and the
 * DecodeComplete handler advances _encodeIndex and starts the next, so files run strictly in
 * sequence. The _encoding flag ties this together: Window_Closing refuses to close while it is
 * set, and only Cancel or the last completion clear it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using WpfLibrary.Components;

namespace SoundBrowser
{
    /// <summary>
    /// EncodeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class EncodeWindow
    {
        /// <summary>
        /// Static, so one set of settings is shared by every EncodeWindow instance and survives
        /// from one opening of the dialog to the next within the process.
        /// </summary>
        public static class Config
        {
            public static string OutputDirectory = string.Empty;
            public static bool Overwrite = true;
            public static bool OutputToSourceDirectory = true;
            public static BassEngine.EncodeFormat EncodeFormat = WpfLibrary.Components.BassEngine.EncodeFormat.Wav;
            /// <summary>
            /// Zero matches no bitrate entry, so the combo keeps index 6 (128 kbps) and
            /// Window_Loaded stores the value read from that selected item.
            /// </summary>
            public static int EncodeBitrate = 0;
        }

        /// <summary>
        /// Maps a format to its combo index in the order Wav, Aiff, OggVorbis, Mp3, Aac, Mp4;
        /// formatComboBox_SelectionChanged maps the same order back, so both switches must change
        /// together.
        /// </summary>
        public BassEngine.EncodeFormat EncodeFormat 
        {
            get { return _encodeFormat; }
            set
            {
                // An equal value leaves the combo untouched; on first open both Config and the
                // field are Wav, so the combo keeps the selection it was built with.
                if (_encodeFormat != value)
                {
                    _encodeFormat = value;

                    switch (_encodeFormat)
                    {
                        case BassEngine.EncodeFormat.Wav:
                            formatComboBox.SelectedIndex = 0;
                            break;
                        case BassEngine.EncodeFormat.Aiff:
                            formatComboBox.SelectedIndex = 1;
                            break;
                        case BassEngine.EncodeFormat.OggVorbis:
                            formatComboBox.SelectedIndex = 2;
                            break;
                        case BassEngine.EncodeFormat.Mp3:
                            formatComboBox.SelectedIndex = 3;
                            break;
                        case BassEngine.EncodeFormat.Aac:
                            formatComboBox.SelectedIndex = 4;
                            break;
                        case BassEngine.EncodeFormat.Mp4:
                            formatComboBox.SelectedIndex = 5;
                            break;
                        default:
                            formatComboBox.SelectedIndex = 0;
                            break;
                    }
                }
            }
        }

        public int EncodeBitrate 
        {
            get { return _encodeBitrate; }
            set
            {
                // With Config.EncodeBitrate still 0 on first open, this test fails and the combo
                // keeps its XAML default of index 6 (128 kbps); Window_Loaded then reads the
                // selected item into _encodeBitrate.
                if (_encodeBitrate != value)
                {
                    _encodeBitrate = value;

                    // Cases follow the combo's item order from 320 down to 32; any value without
                    // an entry, such as 200, falls to index 6.
                    switch (_encodeBitrate)
                    {
                        case 320:
                            bitrateComboBox.SelectedIndex = 0;
                            break;
                        case 256:
                            bitrateComboBox.SelectedIndex = 1;
                            break;
                        case 224:
                            bitrateComboBox.SelectedIndex = 2;
                            break;
                        case 192:
                            bitrateComboBox.SelectedIndex = 3;
                            break;
                        case 160:
                            bitrateComboBox.SelectedIndex = 4;
                            break;
                        case 144:
                            bitrateComboBox.SelectedIndex = 5;
                            break;
                        case 128:
                            bitrateComboBox.SelectedIndex = 6;
                            break;
                        case 112:
                            bitrateComboBox.SelectedIndex = 7;
                            break;
                        case 96:
                            bitrateComboBox.SelectedIndex = 8;
                            break;
                        case 64:
                            bitrateComboBox.SelectedIndex = 9;
                            break;
                        case 56:
                            bitrateComboBox.SelectedIndex = 10;
                            break;
                        case 48:
                            bitrateComboBox.SelectedIndex = 11;
                            break;
                        case 32:
                            bitrateComboBox.SelectedIndex = 12;
                            break;
                        default:
                            bitrateComboBox.SelectedIndex = 6;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Position in _encodeFiles of the file being converted; the bounce button resets it to 0
        /// and DecodeComplete advances it.
        /// </summary>
        int _encodeIndex = 0;
        List<string> _encodeFiles = new List<string>();
        bool _encoding = false;
        BassEngine.EncodeFormat _encodeFormat = BassEngine.EncodeFormat.Wav;
        /// <summary>
        /// Stays 0 until Window_Loaded or a bitrate selection reads the selected combo item.
        /// </summary>
        int _encodeBitrate = 0;

        public EncodeWindow()
        {
            InitializeComponent();

            // The events belong to the BassEngine type rather than this instance, so the handlers
            // must be removed in Window_Closed or the static events would keep this window alive.
            BassEngine.DecodeProgress += BassEngine_DecodeProgress;
            BassEngine.DecodeComplete += BassEngine_DecodeComplete;
        }

        public Nullable<bool> ShowDialog(Window ownerWindow, List<string> encodeFiles)
        {
            // Returns false without showing the window, which guarantees Encode finds at least one
            // entry at index 0 when started from this overload.
            if (encodeFiles == null || encodeFiles.Count == 0)
            {
                return false;
            }

            _encodeFiles = encodeFiles;
            Owner = ownerWindow;
            return ShowDialog();
        }

        bool SelectOutputDirectory()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Select output directory.";
            if ( dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
            {
                Config.OutputDirectory = dialog.SelectedPath;
                directoryTextBox.Text = Config.OutputDirectory;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts conversion of the file at _encodeIndex and updates the labels and the count bar;
        /// the next call comes from BassEngine_DecodeComplete.
        /// </summary>
        void Encode()
        {
            string outputDirectory = Config.OutputDirectory;

            if (Config.OutputToSourceDirectory)
            {
                // Taken per file, so files from different folders each land beside their own
                // source.
                outputDirectory = Path.GetDirectoryName(_encodeFiles[_encodeIndex]);
            }

            BassEngine.Encode(_encodeFormat, _encodeBitrate, _encodeFiles[_encodeIndex], outputDirectory, Config.Overwrite);
            filenameLabel.Content = Path.GetFileName(_encodeFiles[_encodeIndex]);
            // For the second of five files the label reads "2 / 5" and the bar shows 2 of maximum
            // 5.
            countLabel.Content = (_encodeIndex + 1).ToString() + " / " + _encodeFiles.Count.ToString();
            countBar.Maximum = _encodeFiles.Count;
            countBar.Value = _encodeIndex + 1;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            directoryTextBox.Text = Config.OutputDirectory;
            overwriteCheckBox.IsChecked = Config.Overwrite;
            outputSourceFolderCheckBox.IsChecked = Config.OutputToSourceDirectory;
            if ( Config.OutputToSourceDirectory )
            {
                directoryTextBox.IsEnabled = false;
                directorySelectButton.IsEnabled = false;
            }

            EncodeFormat = Config.EncodeFormat;
            EncodeBitrate = Config.EncodeBitrate;
            // Called directly so _encodeBitrate and Config pick up the combo's current item even
            // when the EncodeBitrate setter left the selection unchanged.
            bitrateComboBox_SelectionChanged(null, null);

            bounceButton.Focus();
        }

        private void directorySelectButton_Click(object sender, RoutedEventArgs e)
        {
            SelectOutputDirectory();
        }

        private void bounceButton_Click(object sender, RoutedEventArgs e)
        {
            // After a finished batch CancelButton is disabled and this button reads "Close", so a
            // click just closes; _encoding is already false, so Window_Closing lets it through.
            if (CancelButton.IsEnabled == false)
            {
                Close();
                return;
            }

            if ( ! Config.OutputToSourceDirectory )
            {
                // The typed path is only checked here. When it exists it is copied into
                // Config, so encoding uses it as Config.OutputDirectory.
                if ( ! System.IO.Directory.Exists(directoryTextBox.Text ) )
                {
                    // A missing typed path opens the folder picker; cancelling it aborts the start
                    // without touching any control.
                    if (SelectOutputDirectory() == false)
                    {
                        return;
                    }
                }
                else
                {
                    Config.OutputDirectory = directoryTextBox.Text;
                }
            }

            // Every setting control is locked so nothing changes mid-batch;
            // BassEngine_DecodeComplete unlocks them after the last file.
            _encodeIndex = 0;
            bounceButton.IsEnabled = false;
            overwriteCheckBox.IsEnabled = false;
            directorySelectButton.IsEnabled = false;
            directoryTextBox.IsEnabled = false;
            formatComboBox.IsEnabled = false;
            bitrateComboBox.IsEnabled = false;
            outputSourceFolderCheckBox.IsEnabled = false;
            countBar.Visibility = Visibility.Visible;
            percentBar.Visibility = Visibility.Visible;
            // Set before the first Encode so a close attempt during the batch is refused from the
            // start.
            _encoding = true;
            Encode();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (BassEngine.IsEncodeing)
            {
                BassEngine.CancelEncode();
            }

            // Cleared before Close, because Window_Closing cancels any close while the flag is
            // set.
            _encoding = false;
            Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_encoding)
            {
                // Closing with the window's close button or Alt+F4 during a batch is refused;
                // Cancel or Escape is the way out.
                e.Cancel = true;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Pairs with the subscriptions in the constructor.
            BassEngine.DecodeProgress -= BassEngine_DecodeProgress;
            BassEngine.DecodeComplete -= BassEngine_DecodeComplete;
        }

        void BassEngine_DecodeProgress(int percent)
        {
            percentBar.Value = percent;
            percentLabel.Content = percent.ToString() + "%";
        }

        void BassEngine_DecodeComplete(bool success)
        {
            // Incremented before the test: with three files, the third completion makes the index
            // 3, 3 > 3 fails and the finish branch runs.
            _encodeIndex++;
            percentBar.Value = 100;
            percentLabel.Content = "100%";

            if ( _encodeFiles.Count > _encodeIndex )
            {
                Encode();
            }
            else
            {
                filenameLabel.Content = "Finished.";
                bounceButton.IsEnabled = true;
                bounceButton.Content = "Close";
                bounceButton.Focus();
                CancelButton.IsEnabled = false;
                overwriteCheckBox.IsEnabled = true;
                outputSourceFolderCheckBox.IsEnabled = true;
                // Directory controls come back only when output goes to a chosen folder, matching
                // what outputSourceFolderCheckBox_Click does.
                if (outputSourceFolderCheckBox.IsChecked == false)
                {
                    directoryTextBox.IsEnabled = true;
                    directorySelectButton.IsEnabled = true;
                }
                formatComboBox.IsEnabled = true;
                // Indices 0 and 1 are Wav and Aiff, which take no bitrate; the other four formats
                // enable the bitrate combo.
                if (formatComboBox.SelectedIndex <= 1)
                {
                    bitrateComboBox.IsEnabled = false;
                }
                else
                {
                    bitrateComboBox.IsEnabled = true;
                }
                _encoding = false;
            }
        }

#region Eventss

        private void overwriteCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Written straight into Config, so the choice persists into the next opening of the
            // dialog.
            Config.Overwrite = overwriteCheckBox.IsChecked.Value;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape behaves exactly like Cancel, including stopping a running conversion and
                // closing the window.
                CancelButton_Click(null, null);
            }
        }

        private void formatComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips selection events raised before the window has loaded, so the combo's initial
            // state cannot overwrite Config before Window_Loaded restores it.
            if ( ! this.IsLoaded )
            {
                return;
            }

            // Same rule as at the end of a batch: bitrate only applies to the compressed formats
            // at index 2 and above.
            if (formatComboBox.SelectedIndex <= 1)
            {
                bitrateComboBox.IsEnabled = false;
            }
            else
            {
                bitrateComboBox.IsEnabled = true;
            }

            switch (formatComboBox.SelectedIndex)
            {
                case 0:
                    _encodeFormat = BassEngine.EncodeFormat.Wav;
                    break;
                case 1:
                    _encodeFormat = BassEngine.EncodeFormat.Aiff;
                    break;
                case 2:
                    _encodeFormat = BassEngine.EncodeFormat.OggVorbis;
                    break;
                case 3:
                    _encodeFormat = BassEngine.EncodeFormat.Mp3;
                    break;
                case 4:
                    _encodeFormat = BassEngine.EncodeFormat.Aac;
                    break;
                case 5:
                    _encodeFormat = BassEngine.EncodeFormat.Mp4;
                    break;
            }

            // Stored in Config so the next dialog opens with this format selected.
            Config.EncodeFormat = _encodeFormat;
        }

        private void bitrateComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            int br = 0;
            // Item text such as "320 kbps" loses "kbps" and surrounding spaces, leaving "320",
            // which parses to 320; text that is not a number gives 0.
            if (Int32.TryParse(((ComboBoxItem)bitrateComboBox.SelectedItem).Content.ToString().Replace("kbps", string.Empty).Trim(), out br))
            {
                _encodeBitrate = br;
            }
            else
            {
                _encodeBitrate = 0;
            }

            // Stored in Config so the next dialog opens with this bitrate selected.
            Config.EncodeBitrate = _encodeBitrate;
        }

        private void outputSourceFolderCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Encode reads this flag per file, so turning it on makes every output go beside its
            // source and ignores the typed directory.
            Config.OutputToSourceDirectory= outputSourceFolderCheckBox.IsChecked.Value;

            if (Config.OutputToSourceDirectory)
            {
                directoryTextBox.IsEnabled = false;
                directorySelectButton.IsEnabled = false;
            }
            else
            { 
                directoryTextBox.IsEnabled = true;
                directorySelectButton.IsEnabled = true;
            }
        }
#endregion
    }
}

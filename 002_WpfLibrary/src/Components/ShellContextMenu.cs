/*
 * Builds the Windows shell's own context menu for a set of paths and shows it at a screen point
 * over the active WPF window. ShowContextMenu turns each path into an item ID list and binds to
 * the parent folder of the first one. It then asks that folder for an IContextMenu over the last
 * IDs of all items and lets the menu fill a native popup. While the popup is tracked, WndProc
 * passes owner-draw and popup-init messages to IContextMenu2 through _contextMenu2, which is set
 * only for that span. The chosen command goes back to the same menu object, and the native handles
 * and COM references are freed in finally.
 */
namespace WpfLibrary.Components
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;
    using WpfLibrary.Models;

    /// <summary>
    /// Explorer's context menu for files, taken from the Windows shell (IShellFolder and
    /// IContextMenu) and shown at a screen point; the chosen command is run by the shell.
    /// </summary>
    public class ShellContextMenu
    {
        #region 構造体および列挙体
        /// <summary>
        /// Method order must follow the interface's native vtable order, so methods are declared
        /// even if unused here; without PreserveSig a failing HRESULT is thrown as an exception.
        /// </summary>
        [ComImport, Guid("000214E6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellFolder
        {
            void ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, ref uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);
            void EnumObjects(IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);
            void BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);
            void BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);
            [PreserveSig]
            int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);
            void CreateViewObject(IntPtr hwndOwner, ref Guid riid, out IntPtr ppv);
            void GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl, ref uint rgfInOut);
            void GetUIObjectOf(IntPtr hwndOwner, uint cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] IntPtr[] apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);
        }

        [ComImport, Guid("000214E4-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IContextMenu
        {
            /// <summary>
            /// PreserveSig returns the HRESULT instead of throwing; ShowContextMenu ignores the
            /// results of QueryContextMenu and InvokeCommand.
            /// </summary>
            [PreserveSig]
            int QueryContextMenu(IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);
            [PreserveSig]
            int InvokeCommand(ref CMINVOKECOMMANDINFO pici);
            [PreserveSig]
            int GetCommandString(UIntPtr idCmd, uint uFlags, IntPtr pReserved, IntPtr pszName, uint cchMax);
        }

        /// <summary>
        /// Draws and fills the submenus (Send To, Open With) while the menu is open.
        /// </summary>
        [ComImport, Guid("000214F4-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IContextMenu2
        {
            /// <summary>
            /// IContextMenu2 extends IContextMenu, and COM interop needs the inherited methods
            /// redeclared first, in the same order, so that the vtable slots line up.
            /// </summary>
            [PreserveSig]
            int QueryContextMenu(IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);
            [PreserveSig]
            int InvokeCommand(ref CMINVOKECOMMANDINFO pici);
            [PreserveSig]
            int GetCommandString(UIntPtr idCmd, uint uFlags, IntPtr pReserved, IntPtr pszName, uint cchMax);
            [PreserveSig]
            int HandleMenuMsg(uint uMsg, IntPtr wParam, IntPtr lParam);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct CMINVOKECOMMANDINFO
        {
            public int cbSize;
            public int fMask;
            public IntPtr hwnd;
            public IntPtr lpVerb;
            public IntPtr lpParameters;
            public IntPtr lpDirectory;
            public int nShow;
            public int dwHotKey;
            public IntPtr hIcon;
        }
        #endregion

        #region クラス内フィールド
        private const uint FirstCommand = 1;
        private const uint LastCommand = 0x7FFF;
        private const uint CMF_EXPLORE = 0x4;
        private const uint TPM_RETURNCMD = 0x100;
        private const int SW_SHOWNORMAL = 1;
        private const int WM_DRAWITEM = 0x2B;
        private const int WM_MEASUREITEM = 0x2C;
        private const int WM_INITMENUPOPUP = 0x117;

        private IContextMenu2 _contextMenu2 = null;
        #endregion

        #region 公開メソッド
        /// <summary>
        /// Shows the menu for the items (file models or paths), all from one folder.
        /// </summary>
        public void ShowContextMenu(IList items, System.Drawing.Point screenPoint)
        {
            // Items may be FileDataModel objects, whose Filename is used, or plain strings;
            // anything else, and null or empty names, are skipped.
            List<string> files = new List<string>();
            foreach (object item in items)
            {
                FileDataModel model = item as FileDataModel;
                string file = model != null ? model.Filename : item as string;
                if (!string.IsNullOrEmpty(file)) files.Add(file);
            }
            if (files.Count == 0) return;

            // The active window owns the menu, falling back to the main window; its HwndSource, if
            // any, receives the menu messages.
            Window window = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current.MainWindow;
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            HwndSource source = HwndSource.FromHwnd(hwnd);

            // One ID list per path; entries stay zero until parsed, so the finally block frees
            // only those that were allocated.
            IntPtr[] pidls = new IntPtr[files.Count];
            IntPtr menu = IntPtr.Zero;
            object folder = null;
            object contextMenu = null;
            try
            {
                uint attributes;
                for (int i = 0; i < files.Count; i++)
                {
                    Marshal.ThrowExceptionForHR(SHParseDisplayName(files[i], IntPtr.Zero, out pidls[i], 0, out attributes));
                }

                IntPtr folderPtr, lastId;
                Guid iidShellFolder = typeof(IShellFolder).GUID;
                // The parent folder comes from the first item only, and each child ID below is
                // taken relative to it.
                Marshal.ThrowExceptionForHR(SHBindToParent(pidls[0], ref iidShellFolder, out folderPtr, out lastId));
                folder = Marshal.GetObjectForIUnknown(folderPtr);
                Marshal.Release(folderPtr);

                IntPtr menuPtr;
                Guid iidContextMenu = typeof(IContextMenu).GUID;
                // ILFindLastID returns a pointer into each existing ID list, so these stay valid
                // only until the lists are freed in finally.
                IntPtr[] children = pidls.Select(x => ILFindLastID(x)).ToArray();
                ((IShellFolder)folder).GetUIObjectOf(hwnd, (uint)children.Length, children, ref iidContextMenu, IntPtr.Zero, out menuPtr);
                contextMenu = Marshal.GetObjectForIUnknown(menuPtr);
                Marshal.Release(menuPtr);

                // The shell's QueryContextMenu call fills the empty popup with IDs from
                // FirstCommand upward; CMF_EXPLORE asks for the Explorer variant.
                menu = CreatePopupMenu();
                ((IContextMenu)contextMenu).QueryContextMenu(menu, 0, FirstCommand, LastCommand, CMF_EXPLORE);

                // Null when the menu object lacks IContextMenu2; submenus then get no forwarded
                // messages.
                _contextMenu2 = contextMenu as IContextMenu2;
                if (source != null) source.AddHook(WndProc);
                // TPM_RETURNCMD makes the call return the chosen ID instead of posting it, or 0
                // when the menu is dismissed.
                uint command = TrackPopupMenuEx(menu, TPM_RETURNCMD, screenPoint.X, screenPoint.Y, hwnd, IntPtr.Zero);
                if (source != null) source.RemoveHook(WndProc);

                // InvokeCommand takes the offset from FirstCommand, passed as an integer in place
                // of a verb string; for example, choosing ID 5 sends offset 4.
                if (command >= FirstCommand)
                {
                    CMINVOKECOMMANDINFO info = new CMINVOKECOMMANDINFO();
                    info.cbSize = Marshal.SizeOf(typeof(CMINVOKECOMMANDINFO));
                    info.hwnd = hwnd;
                    info.lpVerb = (IntPtr)(command - FirstCommand);
                    info.nShow = SW_SHOWNORMAL;
                    ((IContextMenu)contextMenu).InvokeCommand(ref info);
                }
            }
            finally
            {
                // Cleared first so that no later message reaches a released menu; the menu wrapper
                // is released before the folder, and the ID lists last.
                _contextMenu2 = null;
                if (menu != IntPtr.Zero) DestroyMenu(menu);
                if (contextMenu != null) Marshal.ReleaseComObject(contextMenu);
                if (folder != null) Marshal.ReleaseComObject(folder);
                foreach (IntPtr pidl in pidls)
                {
                    if (pidl != IntPtr.Zero) Marshal.FreeCoTaskMem(pidl);
                }
            }
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// Hooked into the owner window only during TrackPopupMenuEx; a message counts as handled
        /// when HandleMenuMsg returns S_OK (0), and otherwise WPF processes it normally.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (_contextMenu2 != null && (msg == WM_INITMENUPOPUP || msg == WM_DRAWITEM || msg == WM_MEASUREITEM))
            {
                handled = _contextMenu2.HandleMenuMsg((uint)msg, wParam, lParam) == 0;
            }
            return IntPtr.Zero;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHParseDisplayName(string pszName, IntPtr pbc, out IntPtr ppidl, uint sfgaoIn, out uint psfgaoOut);

        [DllImport("shell32.dll")]
        private static extern int SHBindToParent(IntPtr pidl, ref Guid riid, out IntPtr ppv, out IntPtr ppidlLast);

        [DllImport("shell32.dll")]
        private static extern IntPtr ILFindLastID(IntPtr pidl);

        [DllImport("user32.dll")]
        private static extern IntPtr CreatePopupMenu();

        [DllImport("user32.dll")]
        private static extern bool DestroyMenu(IntPtr hMenu);

        [DllImport("user32.dll")]
        private static extern uint TrackPopupMenuEx(IntPtr hmenu, uint fuFlags, int x, int y, IntPtr hwnd, IntPtr lptpm);
        #endregion
    }
}

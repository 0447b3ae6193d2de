using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Gives menu items an id, by which the code tells commands apart.</summary>
    public class LVIdPropertyProvider : Component
    {
        private Dictionary<object, string> mIds = new Dictionary<object, string>();

        public LVIdPropertyProvider() { }
        public LVIdPropertyProvider(IContainer container) { container.Add(this); }

        public void SetId(MenuItem item, string id) { mIds[item] = id; }
        public string GetId(MenuItem item) { return mIds.TryGetValue(item, out string id) ? id : null; }
    }

    /// <summary>Gives menu items the codes (e.g. "Always, Default") under which a context menu shows them.</summary>
    public class LVCodePropertyProvider : Component
    {
        private Dictionary<object, string[]> mCodes = new Dictionary<object, string[]>();

        public LVCodePropertyProvider() { }
        public LVCodePropertyProvider(IContainer container) { container.Add(this); }

        public void SetCode(MenuItem item, string codes) { mCodes[item] = Split(codes); }
        public void SetCode(MenuItem item, string[] codes) { mCodes[item] = codes; }
        public string[] GetCode(MenuItem item) { return mCodes.TryGetValue(item, out string[] codes) ? codes : new string[0]; }

        internal static string[] Split(string codes)
        {
            string[] parts = codes.Split(',');
            for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Trim();
            return parts;
        }
    }

    public class LVModuleMenuEventArgs : EventArgs
    {
        public LVModuleMenuEventArgs(string id, MenuItem item)
        {
            Id = id;
            Item = item;
        }

        public string Id { get; }
        public MenuItem Item { get; }
    }

    /// <summary>Hooks the Click and Popup of menu items and raises them with the item's id.</summary>
    internal class LVMenuEvents
    {
        internal static void Enable(Menu.MenuItemCollection items, Func<LVIdPropertyProvider> ids, Action<EventArgs> click, Action<EventArgs> popup)
        {
            foreach (MenuItem item in items)
            {
                MenuItem current = item;
                item.Click += (sender, e) => click(new LVModuleMenuEventArgs(ids()?.GetId(current), current));
                item.Popup += (sender, e) => popup(new LVModuleMenuEventArgs(ids()?.GetId(current), current));
                Enable(item.MenuItems, ids, click, popup);
            }
        }
    }

    /// <summary>Main menu of a module; ItemClick and ItemPopup carry an LVModuleMenuEventArgs.</summary>
    public class LVModuleMenu : MainMenu
    {
        public LVIdPropertyProvider IdProvider { get; set; }
        public event EventHandler ItemClick, ItemPopup;

        /// <summary>Raises ItemClick and ItemPopup for every item now in the menu.</summary>
        public void EnableItemEvents()
        {
            LVMenuEvents.Enable(MenuItems, () => IdProvider, e => ItemClick?.Invoke(this, e), e => ItemPopup?.Invoke(this, e));
        }
    }

    /// <summary>Context menu of a drawing: shows only the items whose codes meet the current ones (SetCode).</summary>
    public class LVDrawingContextMenu : ContextMenu
    {
        public LVCodePropertyProvider CodeProvider { get; set; }
        public LVIdPropertyProvider IdProvider { get; set; }
        /// <summary>Every code the items may have.</summary>
        public string[] Codes { get; set; }
        public Form ParentForm { get; set; }
        public event EventHandler ItemClick, ItemPopup;

        public void EnableItemEvents()
        {
            LVMenuEvents.Enable(MenuItems, () => IdProvider, e => ItemClick?.Invoke(this, e), e => ItemPopup?.Invoke(this, e));
        }

        /// <summary>Shows the items having one of the given codes (e.g. "Digital, Always") and hides the others.</summary>
        public void SetCode(string current)
        {
            List<string> codes = new List<string>(LVCodePropertyProvider.Split(current));
            foreach (MenuItem item in MenuItems)
                item.Visible = CodeProvider == null || Array.Exists(CodeProvider.GetCode(item), codes.Contains);
        }
    }

    public class LVContextMenuPopEventArgs : EventArgs
    {
        /// <summary>Ids of the objects under the mouse.</summary>
        public string[] ObjectId { get; set; }
        /// <summary>Probe under the mouse, -1 if none.</summary>
        public int ProbeId { get; set; } = -1;
    }
}

// Stand-in for NativeUI: menus driven by the host's pressed key and printed to the console.
using GTA;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NativeUI
{
    public class MenuPool
    {
        List<UIMenu> menus = new List<UIMenu>();

        public void Add(UIMenu menu) => menus.Add(menu);

        public UIMenu AddSubMenu(UIMenu menu, string text, string description)
        {
            UIMenu subMenu = new UIMenu(menu.Title, text) { Parent = menu };
            menu.AddItem(new UIMenuItem(text, description) { SubMenu = subMenu });
            Add(subMenu);
            return subMenu;
        }

        public void RefreshIndex() => menus.ForEach(menu => menu.Index = 0);

        public bool IsAnyMenuOpen() => menus.Exists(menu => menu.Visible);

        public void ProcessMenus()
        {
            menus.Find(menu => menu.Visible)?.Process(Script.PressedKey);
            UIMenu open = menus.Find(menu => menu.Visible);
            if (open == null) return;
            Console.WriteLine(open.Title + " - " + open.Subtitle);
            for (int i = 0; i < open.MenuItems.Count; i++) Console.WriteLine((i == open.Index ? "> " : "  ") + open.MenuItems[i].Text);
        }
    }

    public class UIMenu
    {
        internal string Title, Subtitle;
        internal UIMenu Parent;
        internal int Index;

        public UIMenu(string title, string subtitle) { Title = title; Subtitle = subtitle; }

        public bool Visible { get; set; }
        public List<UIMenuItem> MenuItems { get; } = new List<UIMenuItem>();
        public event Action<UIMenu, UIMenuItem, int> OnItemSelect;

        public void AddItem(UIMenuItem item) => MenuItems.Add(item);

        /// <summary>
        /// Only Back, Down and Enter do anything in this stub, whereas NativeUI also moves up and
        /// reads controller input.
        /// </summary>
        internal void Process(Keys key)
        {
            if (key == Keys.Back) Open(Parent);
            if (MenuItems.Count == 0) return;
            if (key == Keys.Down) Index = (Index + 1) % MenuItems.Count;
            if (key != Keys.Enter) return;
            UIMenuItem item = MenuItems[Index];
            OnItemSelect?.Invoke(this, item, Index);
            if (item.SubMenu != null) Open(item.SubMenu);
        }

        void Open(UIMenu menu)
        {
            Visible = false;
            if (menu != null) menu.Visible = true;
        }
    }

    public class UIMenuItem
    {
        internal UIMenu SubMenu;

        /// <summary>
        /// The stub drops the description, which NativeUI stores and shows below the menu.
        /// </summary>
        public UIMenuItem(string text, string description = null) { Text = text; }

        public string Text { get; }
    }

    public class BigMessageThread
    {
        public static BigMessageThread MessageInstance { get; } = new BigMessageThread();

        public void ShowSimpleShard(string title, string subtitle, int time) => Console.WriteLine(title + ": " + subtitle.Replace('\r', '\n'));
    }
}

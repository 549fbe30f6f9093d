using GTA;
using GTA.Native;
using NativeUI;
using System;
using System.Windows.Forms;
using System.Xml;

namespace PedSelector {
    public class PedSelector : Script
    {		
        MenuPool menuPool; //!< Every NativeUI menu included in the script

        /// <summary>
        /// Path is under the user's Documents folder; the file is read only once, when the script
        /// is constructed.
        /// </summary>
        public string pedsXML = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Rockstar Games\GTA V\UserMods\ap_m.xml";

        public PedSelector(){ //!< PedSelector constructor - script starts running
            menuPool = new MenuPool(); //!< Create an instance of NativeUI MenuPool

            UIMenu mainMenu = new UIMenu("Ped Selector", "AddonPeds - Version 3.0"); //!< Create an instance of UIMenu - in this case, the main menu
            menuPool.Add(mainMenu); //!< Add the mainMenu to the list of menus (menupool)
            // Called before AboutMenu, so "Addon Peds" is listed above "Info".
            AddonPedsMenu(mainMenu); //!< Creates the Addon Peds Menu
            AboutMenu(mainMenu); //!<Creates the About Menu

            // Must run after both submenus are built so the indexes cover every item.
            menuPool.RefreshIndex(); //!< Refreshes the indexes of the items in the menus, so that the player can start from the very top of each menu.

            Tick += OnTick; //!< See OnTick function - this function is foundamental to the script, in which it provides the "loop" for the script to function.
            KeyDown += (o, e) => //!< When any key is pressed, the script will first check which key this is
            {
                if (e.KeyCode == Keys.L && !menuPool.IsAnyMenuOpen()) mainMenu.Visible = !mainMenu.Visible; //< If the key is L, and there are no menus open, the mainMenu menu will open up. Pressing "L" again will close said menu.
            };
        }

        public void AddonPedsMenu(UIMenu Menu){
            UIMenu AddonPedsMenu = menuPool.AddSubMenu(Menu, "Addon Peds", "Change your current player model to an addon model."); //!< Create an NativeUI Menu as a submenu of the "Menu" parameter (in this case, "Addon Peds" is a submenu of "mainMenu"

            // Any failure, including a missing file or an Item without a Name child, stops the
            // loop; entries added before it stay, and one notification is shown.
            try {
                XmlDocument pedMetaXML = new XmlDocument();
                pedMetaXML.Load(pedsXML);

                // Only Item elements under this exact root path become menu entries, in document
                // order.
                XmlNodeList InitDatas = pedMetaXML.SelectNodes("/CPedModelInfo__InitDataList/InitDatas/Item");
                foreach (XmlNode InitData in InitDatas)
                {
                    AddonPedsMenu.AddItem(new UIMenuItem(InitData["Name"].InnerText));
                }
            }
            catch (Exception) {
                UI.Notify("Could not read AddonPeds XML list. Try to reinstall the mod!");
            }

            AddonPedsMenu.OnItemSelect += (sender, item, index) => //!< Handler for the item selected with the Enter key. sender is the menu, item is the item in the menu above containing the text, and index is the index of the item in the menu
            {
                if (item == sender.MenuItems[index]) { //!< The item clicked is the item at the selected index - total safe measure.
                    ChangeModel(item.Text);
                }
            };
        }

        public void AboutMenu(UIMenu Menu)
        {
            UIMenuItem infoItem = new UIMenuItem("Info", "Mod Information");
            Menu.AddItem(infoItem);

            // This handler is on the parent menu and fires for every item there, including the
            // submenu entry, so it filters by reference.
            Menu.OnItemSelect += (sender, item, index) => //!< Handler for the item selected with the Enter key. sender is the menu, item is the item in the menu above containing the text, and index is the index of the item in the menu
            {
                if (item == infoItem)
                {
                    BigMessageThread.MessageInstance.ShowSimpleShard("Info", "AddonPeds v3.0\rDeveloped by Obteto - http://obteto.example", 5000);
                }
            };
        }

        private void ChangeModel(String PedName)
        {
            Model Ped = new Model(PedName);
            Ped.Request(500);
            // Both checks must hold before waiting, or an unknown name would never load.
            if (Ped.IsInCdImage && Ped.IsValid)
            {
                while (!Ped.IsLoaded) Script.Wait(100);
                Function.Call(Hash.SET_PLAYER_MODEL, Game.Player, Ped.Hash);
                // Runs after the model swap, so Character is the new ped.
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, Game.Player.Character.Handle);
            }
            else
            {
                UI.Notify("Error: (" + PedName + ") was not found on peds.rpf");
            }
            // Released in both branches.
            Ped.MarkAsNoLongerNeeded();
        }


        private void OnTick(object sender, EventArgs e) { //!< For every Tick -> Script or Game Update
            menuPool.ProcessMenus(); //!< Check the menus (process key presses/button, "moving" the cursor, etc.)
        }

    }
}

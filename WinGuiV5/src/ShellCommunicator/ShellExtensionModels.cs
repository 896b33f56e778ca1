/*
 * JSON shapes for the shell extension's file menu exchange: a request listing file names, and a
 * result that says whether to show the menu and holds a tree of items, each with a name, a title,
 * icon settings and submenus.
 */
using Newtonsoft.Json;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ShellCommunicator
{
    // Requests

    class ShellExtGetFileMenuRequest
    {
        [JsonProperty("fileNames")]
        public string[] FileNames;
    }

    // Responses

    class ShellExtGetFileMenuResult
    {
        [JsonProperty("menuItems")]
        public MenuItem[] MenuItems;

        [JsonProperty("showMenu")]
        public bool ShowMenu;
    }

    class MenuItem
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("title")]
        public string Title;

        [JsonProperty("showIcon")]
        public bool ShowIcon;

        [JsonProperty("isExternalIcon")]
        public bool IsExternalIcon;

        [JsonProperty("iconPath")]
        public string IconPath;

        [JsonProperty("iconIndex")]
        public int IconIndex;

        /// <summary>
        /// Items nest to any depth through this field.
        /// </summary>
        [JsonProperty("subMenus")]
        public MenuItem[] SubMenus;
    }
}

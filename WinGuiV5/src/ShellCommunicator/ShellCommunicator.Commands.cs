/*
 * Data shapes for a file-menu exchange serialized with Newtonsoft.Json. A request lists file
 * names, and a result says whether to show a menu and carries a tree of menu items. The
 * JsonProperty attributes fix the JSON field names regardless of the C# names.
 */
using Newtonsoft.Json;
using WinGuiV5.NamedPipe;
using WinGuiV5.ViewModels;

namespace WinGuiV5.ShellCommunicator
{
    class ShellExtGetFileMenuRequest
    {
        [JsonProperty("fileNames")]
        public string[] FileNames;
    }
    class ShellExtGetFileMenuResult
    {
        [JsonProperty("menuItems")]
        public MenuItem[] MenuItems;
        [JsonProperty("showMenu")]
        public bool ShowMenu;
    }
    /// <summary>
    /// SubMenus makes the type recursive, so one result can describe a nested menu of any depth.
    /// </summary>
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
        [JsonProperty("subMenus")]
        public MenuItem[] SubMenus;
    }
}

using System.ComponentModel;


namespace WinGuiV5.Utilities.CSharpExtensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the enum member's Description attribute text, falling back to ToString when
        /// there is none or reflection fails.
        /// </summary>
        public static string GetDescription<T>(this T source)
        {
            try
            {
                // A value with no named field (such as a combined flags value) makes GetField
                // return null, which leads to the ToString fallback.
                var attributes = (DescriptionAttribute[])source.GetType()
                    .GetField(source.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false);
                return attributes?.Length > 0 ? attributes[0].Description : source.ToString();
            }
            catch
            {
                return source.ToString();
            }
        }

        /// <summary>
        /// The resource text whose key is the member's Description (the enum name when there is
        /// no such resource), as LocalizedEnumConverter shows it.
        /// </summary>
        public static string ToLocalizedString(this System.Enum source) =>
            Properties.Resources.ResourceManager.GetString(source.GetDescription()) ?? source.ToString();
    }
}

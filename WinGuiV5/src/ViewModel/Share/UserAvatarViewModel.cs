/*
 * Works out a user avatar's initials, its background brush and its text brush from a name and an
 * email. The constructor and UpdateAvatar both route through the static helpers, which turn hex
 * strings into colors. The background is picked deterministically by summing the email's
 * characters modulo the palette size, so the same email always gets the same color. Pending users
 * and unverified visitors get a fixed grey background and dark text instead.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Media;

using Zenlavo.AsyncApi.Messages;
using Color = System.Windows.Media.Color;

namespace WinGuiV5.ViewModel.Share
{
    public class UserAvatarViewModel : ViewModelBase
    {
        /// <summary>
        /// GetColorFromEmail indexes this palette, so reordering or resizing it changes the color
        /// that every existing email maps to.
        /// </summary>
        private static readonly string[] AvatarColors =
        {
            "#FFBD3C3C", // red
            "#FFBD703C", // orange
            "#FFBDA33C", // yellow
            "#FFA3BD3C", // yellow green
            "#FF78BD3C", // light green
            "#FF3CBD3C", // green
            "#FF3C9ABD", // light blue
            "#FF3CBDAC", // turquoise
            "#FF3A93B1", // light cyan
            "#FF3C67BD", // blue
            "#FF453CBD", // navy
            "#FF783CBD", // purple
            "#FFC345D6", // violet
            "#FFD645AF", // magenta
            "#FFD64575", // wine
        };

        /// <summary>
        /// A six-digit hex string with no alpha part, which parses as an opaque color.
        /// </summary>
        private static readonly string PendingColor = "#EDEDED";
        private static readonly string PendingTextColor = "#505050";

        private string avatarText;
        private SolidColorBrush avatarColor;
        private SolidColorBrush avatarTextColor;

        public string AvatarText
        {
            get => avatarText;
            private set
            {
                if (string.Equals(avatarText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                avatarText = value;
                NotifyPropertyChanged();
            }
        }

        public SolidColorBrush AvatarColor
        {
            get => avatarColor;
            private set
            {
                if (Equals(avatarColor, value))
                {
                    return;
                }

                avatarColor = value;
                NotifyPropertyChanged();
            }
        }

        public SolidColorBrush AvatarTextColor
        {
            get => avatarTextColor;
            private set
            {
                if (Equals(avatarTextColor, value))
                {
                    return;
                }

                avatarTextColor = value;
                NotifyPropertyChanged();
            }
        }

        public UserAvatarViewModel(User user, bool isPending = false)
        {
            // The user must be non-null; this path never marks the avatar as an unverified
            // visitor.
            UpdateAvatar(user.FirstName, user.LastName, user.Email, isPending);
        }

        public void UpdateAvatar(string firstName, string lastName, string email, bool isPendingUser = false, bool isUnverifiedVisitor = false)
        {
            AvatarText = GetText(firstName, lastName, email, isPendingUser);
            // A pending user and an unverified visitor both select the grey pending colors.
            AvatarColor = new SolidColorBrush(GetColorFromEmail(email, isPendingUser || isUnverifiedVisitor));
            AvatarTextColor = new SolidColorBrush(GetTextColor(isPendingUser || isUnverifiedVisitor));
        }

        private static string GetText(string firstName, string lastName, string email, bool isPending)
        {
            // With both names present the initials come from them, for example "ada" and
            // "lovelace" give "AL".
            if (!string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName))
            {
                return (firstName.Substring(0, 1) + lastName.Substring(0, 1)).ToUpper();
            }
            
            if (email != null)
            {
                var atIndex = email.IndexOf('.');

                if (atIndex > -1 && email[atIndex + 1] != '@')
                {
                    return (email[0] + email[atIndex + 1].ToString()).ToUpper();
                }
                else
                {
                    // With no usable dot this takes up to the first two characters, for example
                    // "ab@host" gives "AB" and "a" gives "A".
                    return email.Substring(0, System.Math.Min(2, email.Length)).ToUpper();
                }
            }
            
            // With no full name and a null email the avatar shows no text.
            return string.Empty;
        }

        private static Color GetColorFromEmail(string email, bool isPending = false)
        {
            if (isPending)
            {
                return TryConvertColorFromString(PendingColor);
            }

            if (email == null)
            {
                // A null email always gets the first palette entry.
                return TryConvertColorFromString(AvatarColors[0]);   
            }

            // Sums the UTF-16 code units: "ab" gives 97 + 98 = 195, and 195 % 15 = 0 selects the
            // first entry.
            var charSum = email.Aggregate(0, (current, t) => current + t);

            return TryConvertColorFromString(AvatarColors[charSum % AvatarColors.Length]);
        }

        private static Color GetTextColor(bool isPending = false)
        {
            // Text on a non-pending avatar is always opaque white.
            return TryConvertColorFromString(isPending ? PendingTextColor : "#FFFFFF");
        }

        private static Color TryConvertColorFromString(string colorString)
        {
            try
            {
                // An unparsable string throws inside ConvertFromString; that exception is
                // swallowed, as is any result that is not a Color, and Transparent is returned.
                var converted = ColorConverter.ConvertFromString(colorString);
                if (converted is Color)
                {
                    return (Color)converted;
                }
            }
            catch (System.Exception)
            {
            }

            return Colors.Transparent;
        }
    }
}

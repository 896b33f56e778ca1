/*
 * Declares the Helpers class, which has no members.
 */
using WinGuiV5.Model;

namespace WinGuiV5.Windows
{
    class Helpers
    {
    }
}

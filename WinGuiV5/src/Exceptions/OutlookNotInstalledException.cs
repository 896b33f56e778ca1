/*
 * Declares an exception type with no members of its own, recognised by its type alone.
 */
using System;

namespace WinGuiV5.Exceptions
{
    public class OutlookNotInstalledException : Exception
    {
    }
}

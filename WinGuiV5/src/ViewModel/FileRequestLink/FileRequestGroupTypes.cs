/*
 * Groups file request links as open or closed. Each value's Description holds the resource key
 * name produced by nameof, not the header text itself.
 */
using System.ComponentModel;
using SmartFormat;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum FileRequestGroupTypes
    {
        [Description(nameof(SR.FRL_OpenHeader))]
        OpenLink,

        [Description(nameof(SR.FRL_ClosedHeader))]
        ClosedLink
    }
}

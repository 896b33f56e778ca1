namespace WinGuiV5.ThirdParty
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComCtl.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("46EB5926-582E-4017-9FDF-E8998DAA0950")]
    public interface IImageList
    {
        /// <summary>
        /// Add.
        /// </summary>
        /// <param name="hbmImage">hbmImage.</param>
        /// <param name="hbmMask">hbmMask.</param>
        /// <param name="pi">pi.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Add(
            [In] IntPtr hbmImage,
            [In] IntPtr hbmMask,
            [In, Out] ref int pi);

        /// <summary>
        /// ReplaceIcon.
        /// </summary>
        /// <param name="i">i.</param>
        /// <param name="hicon">hicon.</param>
        /// <param name="pi">pi.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int ReplaceIcon(
            [In] int i,
            [In] IntPtr hicon,
            [In, Out] ref int pi);

        /// <summary>
        /// SetOverlayImage.
        /// </summary>
        /// <param name="iImage">iImage.</param>
        /// <param name="iOverlay">iOverlay.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int SetOverlayImage(
            [In] int iImage,
            [In] int iOverlay);

        /// <summary>
        /// Replace.
        /// </summary>
        /// <param name="i">i.</param>
        /// <param name="hbmImage">hbmImage.</param>
        /// <param name="hbmMask">hbmMask.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Replace(
            [In] int i,
            [In] IntPtr hbmImage,
            [In] IntPtr hbmMask);

        /// <summary>
        /// AddMasked.
        /// </summary>
        /// <param name="hbmImage">hbmImage.</param>
        /// <param name="crMask">crMask.</param>
        /// <param name="pi">pi.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int AddMasked(
            [In] IntPtr hbmImage,
            [In] int crMask,
            [In, Out] ref int pi);

        /// <summary>
        /// Draw.
        /// </summary>
        /// <param name="pimldp">pimldp.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Draw(
            [In] ref IMAGELISTDRAWPARAMS pimldp);

        /// <summary>
        /// Remove.
        /// </summary>
        /// <param name="i">i.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Remove(
            [In] int i);

        /// <summary>
        /// GetIcon.
        /// </summary>
        /// <param name="i">i.</param>
        /// <param name="flags">flags.</param>
        /// <param name="picon">picon.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetIcon(
            [In] int i,
            [In] int flags,
            [In, Out] ref IntPtr picon);

        /// <summary>
        /// GetImageInfo.
        /// </summary>
        /// <param name="i">i.</param>
        /// <param name="pImageInfo">pImageInfo.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetImageInfo(
            [In] int i,
            [In, Out] ref IMAGEINFO pImageInfo);

        /// <summary>
        /// Copy.
        /// </summary>
        /// <param name="iDst">iDst.</param>
        /// <param name="punkSrc">punkSrc.</param>
        /// <param name="iSrc">iSrc.</param>
        /// <param name="uFlags">uFlags.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Copy(
            [In] int iDst,
            [In, MarshalAs(UnmanagedType.Interface)] IImageList punkSrc,
            [In] int iSrc,
            [In] int uFlags);

        /// <summary>
        /// Merge.
        /// </summary>
        /// <param name="i1">i1.</param>
        /// <param name="punk2">punkSrc.</param>
        /// <param name="i2">iSrc.</param>
        /// <param name="dx">dx.</param>
        /// <param name="dy">dy.</param>
        /// <param name="riid">riid.</param>
        /// <param name="ppv">ppv.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Merge(
            [In] int i1,
            [In, MarshalAs(UnmanagedType.Interface)] IImageList punk2,
            [In] int i2,
            [In] int dx,
            [In] int dy,
            [In] ref Guid riid,
            [In, Out] ref IntPtr ppv);

        /// <summary>
        /// Clone.
        /// </summary>
        /// <param name="riid">riid.</param>
        /// <param name="ppv">ppv.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int Clone(
            [In] ref Guid riid,
            [In, Out] ref IntPtr ppv);

        /// <summary>
        /// GetImageRect.
        /// </summary>
        /// <param name="i">iDst.</param>
        /// <param name="prc">punkSrc.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetImageRect(
            [In] int i,
            [In, Out] ref RECT prc);

        /// <summary>
        /// GetIconSize.
        /// </summary>
        /// <param name="cx">cx.</param>
        /// <param name="cy">cy.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetIconSize(
            [In, Out] ref int cx,
            [In, Out] ref int cy);

        /// <summary>
        /// SetIconSize.
        /// </summary>
        /// <param name="cx">cx.</param>
        /// <param name="cy">cy.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int SetIconSize(
            [In] int cx,
            [In] int cy);

        /// <summary>
        /// GetImageCount.
        /// </summary>
        /// <param name="pi">pi.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetImageCount(
            [In, Out] ref int pi);

        /// <summary>
        /// SetImageCount.
        /// </summary>
        /// <param name="uNewCount">uNewCount.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int SetImageCount(
            [In] int uNewCount);

        /// <summary>
        /// SetBkColor.
        /// </summary>
        /// <param name="clrBk">clrBk.</param>
        /// <param name="pclr">pclr.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int SetBkColor(
            [In] int clrBk,
            [In, Out] ref int pclr);

        /// <summary>
        /// GetBkColor.
        /// </summary>
        /// <param name="pclr">pclr.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetBkColor(
            [In, Out] ref int pclr);

        /// <summary>
        /// BeginDrag.
        /// </summary>
        /// <param name="iTrack">iTrack.</param>
        /// <param name="dxHotspot">dxHotspot.</param>
        /// <param name="dyHotspot">dyHotspot.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int BeginDrag(
            [In] int iTrack,
            [In] int dxHotspot,
            [In] int dyHotspot);

        /// <summary>
        /// EndDrag.
        /// </summary>
        /// <returns>result.</returns>
        [PreserveSig]
        int EndDrag();

        /// <summary>
        /// DragEnter.
        /// </summary>
        /// <param name="hwndLock">hwndLock.</param>
        /// <param name="x">x.</param>
        /// <param name="y">y.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int DragEnter(
            [In] IntPtr hwndLock,
            [In] int x,
            [In] int y);

        /// <summary>
        /// DragLeave.
        /// </summary>
        /// <param name="hwndLock">hwndLock.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int DragLeave(
            [In] IntPtr hwndLock);

        /// <summary>
        /// DragMove.
        /// </summary>
        /// <param name="x">x.</param>
        /// <param name="y">y.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int DragMove(
            [In] int x,
            [In] int y);

        /// <summary>
        /// SetDragCursorImage.
        /// </summary>
        /// <param name="punk">punk.</param>
        /// <param name="iDrag">iDrag.</param>
        /// <param name="dxHotspot">dxHotspot.</param>
        /// <param name="dyHotspot">dyHotspot.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int SetDragCursorImage(
            [In, MarshalAs(UnmanagedType.Interface)] ref IImageList punk,
            [In] int iDrag,
            [In] int dxHotspot,
            [In] int dyHotspot);

        /// <summary>
        /// DragShowNolock.
        /// </summary>
        /// <param name="fShow">fShow.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int DragShowNolock(
            [In] int fShow);

        /// <summary>
        /// GetDragImage.
        /// </summary>
        /// <param name="ppt">ppt.</param>
        /// <param name="pptHotspot">pptHotspot.</param>
        /// <param name="riid">riid.</param>
        /// <param name="ppv">ppv.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetDragImage(
            [In, Out] ref POINT ppt,
            [In, Out] ref POINT pptHotspot,
            [In] ref Guid riid,
            [In, Out] ref IntPtr ppv);

        /// <summary>
        /// GetItemFlags.
        /// </summary>
        /// <param name="i">i.</param>
        /// <param name="dwFlags">dwFlags.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetItemFlags(
            [In] int i,
            [In, Out] ref int dwFlags);

        /// <summary>
        /// GetOverlayImage.
        /// </summary>
        /// <param name="iOverlay">iOverlay.</param>
        /// <param name="piIndex">piIndex.</param>
        /// <returns>result.</returns>
        [PreserveSig]
        int GetOverlayImage(
            [In] int iOverlay,
            [In, Out] ref int piIndex);
    }

    /// <summary>
    /// Structure for ComCtl.
    /// </summary>
    public struct IMAGEINFO
    {
        /// <summary>
        /// hbmImage.
        /// </summary>
        public IntPtr hbmImage;

        /// <summary>
        /// hbmMask.
        /// </summary>
        public IntPtr hbmMask;

        /// <summary>
        /// Unused1.
        /// </summary>
        public int Unused1;

        /// <summary>
        /// Unused2.
        /// </summary>
        public int Unused2;

        /// <summary>
        /// rcImage.
        /// </summary>
        public RECT rcImage;
    }
}
